/*
 * Describes one client row for list and report screens, plus a wrapper that adds menu access.
 * ClientListModel stores the display strings shown (client and loan type names, balances) next to
 * integer keys used for selection (MasterClientType, MasterLoanType, LoanTypeValue, clientTypeId,
 * accountExecutiveValue). Its constructor creates all seven nested setup and report models, so
 * views and binders can reach their members without a null check. ClientListSetupModel wraps a
 * single ClientListModel with a client id and a MenuAccessLiteModel, and creates both in its
 * constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientListModel
    {
        public ClientListModel()
        {
            MasterClientSetupModel = new MasterClientSetupModel();
            SubLoanSetup = new SubLoanSetupModel();
            ClientAgingModel = new ClientAgingModel();
            PaidInvoiceModel = new PaidInvoiceModel();
            ClientStatus = new ClientStatusSetupModel();
            ClientInterestStatement = new ClientInterestStatementModel();
            ClientSurchargeReport = new ClientSurchargeReportModel();
            // Assigning false only makes the default of a bool explicit; rows begin unselected.
            IsSelect = false;
        }

        public int ClientId { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Client")]
        public string ClientName { get; set; }

        [DisplayName("Client Type (C-L1)")]
        public string ClientType { get; set; }

        [DisplayName("Loan Type(C-L2)")]
        public string LoanType { get; set; }

        /// <summary>
        /// Both balances are nullable, so a row with no balance holds null rather than zero.
        /// </summary>
        [DisplayName("Loan Balance(C-L2)")]
        public decimal? LoanBalance { get; set; }

        [DisplayName("Client Loan Balance(C-L3)")]
        public decimal? ClientLoanBalance { get; set; }

        [DisplayName("Account Executive")]
        public int? AccountExecutive { get; set; }

        [DisplayName("Client Type")]
        public int MasterClientType { get; set; }

        [DisplayName("Loan Type")]
        public int? MasterLoanType { get; set; }

        public int SubLoanSetupId { get; set; }

        public int LoanTypeValue { get; set; }

        public int clientTypeId { get; set; }

        public int accountExecutiveValue { get; set; }

        /// <summary>
        /// reportType is a free string, and nothing in this class limits its values.
        /// </summary>
        public string reportType { get; set; }

        public MasterClientSetupModel MasterClientSetupModel { get; set; }

        public SubLoanSetupModel SubLoanSetup { get; set; }

        public ClientAgingModel ClientAgingModel { get; set; }

        public PaidInvoiceModel PaidInvoiceModel { get; set; }
        
        public ClientStatusSetupModel ClientStatus { get; set; }

        public ClientSurchargeReportModel ClientSurchargeReport { get; set; }

        public ClientInterestStatementModel ClientInterestStatement { get; set; }
    }
    public class ClientListSetupModel
    {
        /// <summary>
        /// Creating both members up front means a new setup model always holds a non-null
        /// ClientList and MenuAccessLite.
        /// </summary>
        public ClientListSetupModel()
        {
            ClientList = new ClientListModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public int ClientId { get; set; }

        public ClientListModel ClientList { get; set; }
        
        public MenuAccessLiteModel  MenuAccessLite { get; set; }
    }
}
