/*
 * Row model for the customer-client list grid, built on SearchDetail. Each row holds ids, names,
 * refactor and credit-insured flags, and money columns: total A/R, aging buckets, limits, credit
 * line, SOA, OAP and client risk. The constructor creates the search criteria and menu access
 * submodels, and their private setters keep those instances fixed, so callers fill them in place.
 * The class has no logic of its own.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerClientListModel : SearchDetail
    {
		public CustomerClientListModel()
		{
			CustomerClientSearch = new CustomerClientSearchModel();
            MenuAccessLite = new MenuAccessLiteModel();
		}
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public int ClientId { get; set; }

        /// <summary>
        /// Selection checkbox for the row.
        /// </summary>
        [DisplayName("S")]
        public bool IsSelect { get; set; }

        [DisplayName("Client Name (CCL-1)")]
        public string ClientName { get; set; }

        [DisplayName("Customer Name (CCL-2)")]
        public string CustomerName { get; set; }

        [DisplayName("Customer DBA (CCL-3)")]
        public string CustomerDBA { get; set; }

        [DisplayName("Customer No. (CCL-4)")]
        public string CustomerNo { get; set; }

        /// <summary>
        /// The nullable flag and RefactoredTxt share a display name. The bool holds the value,
        /// which may be null, and the text field holds what the grid shows.
        /// </summary>
        [DisplayName("Refactored (Y/N) (CCL-5)")]
        public bool? Refactored { get; set; }
        
        [DisplayName("Refactored (Y/N) (CCL-5)")]
        public string RefactoredTxt { get; set; }

        [DisplayName("Refactor Customer No. (CCL-6)")]
        public string RefractorDebtor { get; set; }

        /// <summary>
        /// Same pairing as Refactored: a nullable value plus a display string.
        /// </summary>
        [DisplayName("Cr. Insured (Y/N) (CCL-7)")]
        public bool? CreditInsured { get; set; }

        [DisplayName("Cr. Insured (Y/N) (CCL-7)")]
        public string CreditInsuredTxt { get; set; }
        

        /// <summary>
        /// TotalAR is stored as given. Nothing here sums the aging buckets that follow, so the two
        /// are not kept in step.
        /// </summary>
        [DisplayName("Total A/R (CCL-8)")]
        public decimal TotalAR { get; set; }

        [DisplayName("Current (CCL-9)")]
        public decimal Current { get; set; }

        [DisplayName("1-30 (CCL-10)")]
        public decimal Days_1_30 { get; set; }

        [DisplayName("31-60 (CCL-11)")]
        public decimal Days_31_60 { get; set; }

        [DisplayName("61-90 (CCL-12)")]
        public decimal Days_61_90 { get; set; }

        [DisplayName("91-120 (CCL-13)")]
        public decimal Days_91_120 { get; set; }

        /// <summary>
        /// Last aging bucket, for amounts older than 120 days; unlike the others, it has no CCL
        /// code in its label.
        /// </summary>
        [DisplayName("121+ ")]
        public decimal Days_above120 { get; set; }

        [DisplayName("Internal Credit Limit (CCL-14)")]
        public decimal InternalCreditLimit { get; set; }

        [DisplayName("Credit Insurance Limit (CCL-19)")]
        public decimal CreditInsuranceLimit { get; set; }

        [DisplayName("Credit Line (CCL-15)")]
        public decimal CreditLine { get; set; }

        [DisplayName("SOA (CCL-16)")]
        public decimal SOA { get; set; }

        /// <summary>
        /// The property is named Credits but is shown under the OAP label.
        /// </summary>
        [DisplayName("OAP (CCL-17)")]
        public decimal Credits { get; set; }

        [DisplayName("Client Risk (CCL-18)")]
        public decimal ClientRisk { get; set; }

        [DisplayName("Refactor No.(NCL-16)")]
        public string RefactorNumber { get; set; }
        public int RefId { get; set; }

        public bool? IsClient { get; set; }

        /// <summary>
        /// Private setter: the instance made in the constructor is the only one, so it is never
        /// null after construction.
        /// </summary>
        public CustomerClientSearchModel CustomerClientSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
    }
}
