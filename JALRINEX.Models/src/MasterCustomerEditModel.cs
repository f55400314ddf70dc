/*
 * Gathers what an edit page for one master customer shows. It holds identity and credit-limit
 * fields labeled with NC codes, and one entry model each for name and address, credit information,
 * notes, contacts, balances, and merge and delete, plus a document model. It also holds lists of
 * existing rows for four of those sections and a block of credit-information figures. The
 * constructor creates only the entry models and the document model; the lists and
 * ClientRelationshipIds stay null until assigned.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;

namespace JALRINEX.Models
{
    public class MasterCustomerEditModel
    {
        public MasterCustomerEditModel()
        {
            MasterCustomerNameAndAddressEntry = new MasterCustomerNameAddressModel();
            MasterCustomerCreditInformationEntry = new MasterCustomerCreditInformationModel();
            MasterCustomerNotesEntry = new MasterCustomerNotesModel();
            MasterCustomerContactsEntry = new MasterCustomerContactsModel();
            MasterCustomerBalancesEntry = new MasterCustomerBalancesModel();
            MasterCustomerMergeAndDeleteEntry = new MasterCustomerMergeAndDeleteModel();
            MasterCustomerDocuments = new DocumentModel();
        }

        public int CustomerId { get; set; }

        /// <summary>
        /// Nullable here, while MasterCustomerNameAddressModel.CustomerType is a plain Int32, so
        /// copying this value across needs a null case; reading .Value on null throws
        /// InvalidOperationException.
        /// </summary>
        public int? CustomerType { get; set; }

        public IEnumerable<int> ClientRelationshipIds { get; set; }

        public string CustomerTypeName { get; set; }

        [DisplayName("Customer Number NC-15")]
        public string CustomerNumber { get; set; }

        [DisplayName("Customer Name NC-1 ")]
        public string CustomerName { get; set; }

        [DisplayName("Refactor NC-16")]
        public bool Refactored { get; set; }

        [DisplayName("Credit Insured NC-20")]
        public bool CreditInsured { get; set; }

        /// <summary>
        /// LineType holds the id and LineTypeName the text for the same field, so both share one
        /// label.
        /// </summary>
        [DisplayName("Line Type NC-19")]
        public Nullable<int> LineType { get; set; }

        [DisplayName("Line Type NC-19")]
        public string LineTypeName { get; set; }

        [DisplayName("Refactor Customer No NC-17")]
        public string RefactoredCustomerNo { get; set; }

        [DisplayName("Credit Limit NC-20")]
        public decimal ApprovedLimit { get; set; }

        [DisplayName("Credit Insurance Limit NC-21")]
        public decimal CreditInsuranceLimit { get; set; }

        [DisplayName("Internal Credit Limit NC-22")]
        public decimal InternalCreditLimit { get; set; }

        [DisplayName("Credit Rating NC-23")]
        public string CreditRating { get; set; }

        [DisplayName("Surcharge NC-26")]
        public bool Surcharge { get; set; }
       
        public DateTimeOffset? DateEstablished { get; set; }

        public MasterCustomerNameAddressModel MasterCustomerNameAndAddressEntry { get; set; }

        public MasterCustomerCreditInformationModel MasterCustomerCreditInformationEntry { get; set; }

        public MasterCustomerNotesModel MasterCustomerNotesEntry { get; set; }

        public MasterCustomerContactsModel MasterCustomerContactsEntry { get; set; }

        public MasterCustomerBalancesModel MasterCustomerBalancesEntry { get; set; }

        public MasterCustomerMergeAndDeleteModel MasterCustomerMergeAndDeleteEntry { get; set; }

        public DocumentModel MasterCustomerDocuments { get; set; }

        /// <summary>
        /// These lists start null, so code that enumerates them must handle null.
        /// MasterCustomerBalancesList is a List and can be indexed and added to, while the other
        /// three are exposed only as IEnumerable.
        /// </summary>
        public IEnumerable<MasterCustomerNameAddressModel> MasterCustomerNameAndAddressList { get; set; }

        public IEnumerable<MasterCustomerNotesModel> MasterCustomerNotesList { get; set; }

        public IEnumerable<MasterCustomerContactsModel> MasterCustomerContactsList { get; set; }

        public List<MasterCustomerBalancesModel> MasterCustomerBalancesList { get; set; }
        // Credit Information
        public Nullable<decimal> ApprovedSOA { get; set; }
        /// <summary>
        /// Nullable figures keep an unknown amount as null instead of 0; LINQ Sum over decimal?
        /// values, for example, skips the nulls.
        /// </summary>
        public Nullable<decimal> CurrentApprovedOrders { get; set; }
        public Nullable<decimal> FutureApprovedOrders { get; set; }
        public Nullable<decimal> PendingOrders { get; set; }
        public Nullable<decimal> LastSixMonthCredit { get; set; }
        /// <summary>
        /// The high-credit months and the last cheque date are held as text, so they cannot be
        /// compared as dates without parsing.
        /// </summary>
        public string LastSixHighCreditMonth { get; set; }
        public Nullable<decimal> LastTwelveMonthCredit { get; set; }
        public string LastTwelveHighCreditMonth { get; set; }
        /// <summary>
        /// DSOTwelveMonth and UACAmount are double, unlike the decimal amounts beside them; C# has
        /// no implicit conversion between double and decimal, so arithmetic mixing them needs an
        /// explicit cast.
        /// </summary>
        public Nullable<double> DSOTwelveMonth { get; set; }
        public Nullable<double> UACAmount { get; set; }
        public Nullable<decimal> LastChequeReceivedAmt { get; set; }
        public string LastChequeReceivedDate { get; set; }

        public string Website { get; set; }
        public string DUNSNumber { get; set; }
        public Nullable<DateTimeOffset> YearEstablished { get; set; }
        public string StockSymbol { get; set; }

    }


}
