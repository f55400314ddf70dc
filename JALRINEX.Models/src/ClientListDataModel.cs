/*
 * Row model for a client list grid. DisplayName labels mark the shown columns, while plain int
 * fields carry ids and values for filtering and lookups.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientListDataModel
    {
        public ClientListDataModel()
        {
            // bool already defaults to false, so removing this line would change nothing.
            this.IsSelect = false;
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

          [DisplayName("Loan Balance(C-L2)")]
        public decimal? LoanBalance { get; set; }

          [DisplayName("Client Loan Balance(C-L3)")]
        public decimal? ClientLoanBalance { get; set; }

          /// <summary>
          /// AccountExecutive and MasterLoanType are nullable, but accountExecutiveValue,
          /// LoanTypeValue and clientTypeId are plain ints that read 0 when unset.
          /// </summary>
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
        public string reportType { get; set; }

    }
}
