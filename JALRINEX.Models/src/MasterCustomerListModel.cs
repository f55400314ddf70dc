/*
 * A row of a master customer list, built on SearchDetail. It pairs customer identity and address
 * text with credit limits and with receivable amounts split by the day ranges in their labels.
 * Only DisplayName attributes are present, so nothing in this class validates or restricts values.
 * The constructor creates MasterCustomerSearch and MenuAccessLite, whose setters are private and
 * not used anywhere else in the class. Both therefore stay non-null and can be changed only
 * through their own members.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class MasterCustomerListModel : SearchDetail
    {
        public MasterCustomerListModel()
        {
            MasterCustomerSearch = new MasterCustomerSearchModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        /// <summary>
        /// Id and ReferenceId are nullable and stay null when absent, unlike RefId below, which
        /// defaults to 0.
        /// </summary>
        public int? Id { get; set; }

        public int? ReferenceId { get; set; }
        public Boolean IsDBA { get; set; }

        [DisplayName("Master Customer (NCL-1)")]
        public string MasterCustomerName { get; set; }

        [DisplayName("Customer No.(NCL-2)")]
        public string CustomerNumber { get; set; }

        [DisplayName("Refactor No.(NCL-16)")]
        public string RefactorNumber { get; set; }

        [DisplayName("Refactored Limit (NCL-3)")]
        public decimal RefactoredLimit { get; set; }

        [DisplayName("Cr. Insurance Limit (NCL-4)")]
        public decimal CreditInsuranceLimit { get; set; }

        [DisplayName("Int. Cr. Limit (NCL-17)")]
        public decimal InternalCreditLimit { get; set; }

        /// <summary>
        /// Total is a separate property that nothing here computes from Current and the day-range
        /// fields, so it holds whatever value is assigned, independent of them.
        /// </summary>
        [DisplayName("Total A/R (NCL-5)")]
        public decimal Total { get; set; }

        [DisplayName("Current (NCL-6)")]
        public decimal Current { get; set; }

        [DisplayName("1-30 (NCL-7)")]
        public decimal Days_1_30 { get; set; }

        [DisplayName("31-60 (NCL-8)")]
        public decimal Days_31_60 { get; set; }

        [DisplayName("61-90 (NCL-9)")]
        public decimal Days_61_90 { get; set; }

        [DisplayName("91-120 (NCL-10)")]
        public decimal Days_91_120 { get; set; }

        [DisplayName("121+ (NCL-19)")]
        public decimal Days_above120 { get; set; }

        [DisplayName("OAP (NCL-18)")]
        public decimal Credits { get; set; }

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

        public int RefId { get; set; }

        public bool IsClient { get; set; }

        public MasterCustomerSearchModel MasterCustomerSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
    }
}
