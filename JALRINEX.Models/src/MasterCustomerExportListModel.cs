/*
 * Describes one master customer row for export: identity, refactor number, credit limits,
 * receivables by age, OAP, and contact address, with every amount held as text. The constructor
 * attaches a MasterCustomerSearchModel and a MenuAccessLiteModel whose setters are private, so
 * each row carries both and outside code cannot replace them.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class MasterCustomerExportListModel : GridServerProcess.SearchDetail
    {
        public MasterCustomerExportListModel()
        {
            MasterCustomerSearch = new MasterCustomerSearchModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public int? Id { get; set; }

        public int? ReferenceId { get; set; }
        
        public bool IsDBA { get; set; }

        /// <summary>
        /// The NCL codes in the display names are not in property order: for example, NCL-16
        /// follows NCL-2, and NCL-19 comes before NCL-18. Match a column by its code, not by its
        /// position.
        /// </summary>
        [DisplayName("Master Customer (NCL-1)")]
        public string MasterCustomerName { get; set; }

        [DisplayName("Customer No.(NCL-2)")]
         public string CustomerNumber { get; set; }

        [DisplayName("Refactor No.(NCL-16)")]
        public string RefactorNumber { get; set; }

        [DisplayName("Refactored Limit (NCL-3)")]
        public string RefactoredLimit { get; set; }

        [DisplayName("Cr. Insurance Limit (NCL-4)")]
        public string CreditInsuranceLimit { get; set; }

        [DisplayName("Int. Cr. Limit (NCL-17)")]
        public string InternalCreditLimit { get; set; }

        [DisplayName("Total A/R (NCL-5)")]
        public string Total { get; set; }

        [DisplayName("Current (NCL-6)")]
        public string Current { get; set; }

        /// <summary>
        /// The first aging bucket here is labelled 1-30, while the C01 export labels its first
        /// bucket 0-30.
        /// </summary>
        [DisplayName("1-30 (NCL-7)")]
        public string Days_1_30 { get; set; }

        [DisplayName("31-60 (NCL-8)")]
        public string Days_31_60 { get; set; }

        [DisplayName("61-90 (NCL-9)")]
        public string Days_61_90 { get; set; }

        [DisplayName("91-120 (NCL-10)")]
        public string Days_91_120 { get; set; }

        [DisplayName("121+ (NCL-19)")]
        public string Days_above120 { get; set; }

        /// <summary>
        /// Credits is labelled OAP, so the label does not name the property.
        /// </summary>
        [DisplayName("OAP (NCL-18)")]
        public string Credits { get; set; }

        [DisplayName("Phone (NCL-11)")]
        public string Phone { get; set; }

        [DisplayName("City (NCL-12)")]
        public string City { get; set; }

        [DisplayName("State (NCL-13)")]
        public string State { get; set; }

        [DisplayName("Country (NCL-14)")]
        public string Country { get; set; }

        [DisplayName("Zip (NCL-15)")]
        public string Zip { get; set; }
        [DisplayName("Address 1  (NCL-20)")]
        public string Address1 { get; set; }
        [DisplayName("Address 2 (NCL-21) ")]
        public string Address2 { get; set; }
        [DisplayName("Suite No (NCL-22) ")]
        public string SuiteNo { get; set; }
        
        public MasterCustomerSearchModel MasterCustomerSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }

  }
}
