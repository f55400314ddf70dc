/*
 * Form for linking a client to a customer. It gathers refactored credit insurance, internal credit
 * insurance, contact, billing and master setup submodels, and the constructor creates all five.
 * Range attributes reject unselected dropdowns, whose value is 0. Validate adds cross-model rules.
 * When the refactored answer is "No", it requires a contact email, a credit limit, and a nonzero
 * concentration and terms. Separately, it requires NOA notes whenever either NOA date is set.
 * customerContactList is not created and may be null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerClientRelationshipModel : BaseModel, IValidatableObject
    {
        public CustomerClientRelationshipModel()
        {
            RefactoredCreditInsurance = new CustomerClientCreditInsuranceModel();
            CustomerContactInfo = new CustomerContactModel();
            CustomerBillingInfo = new CustomerBillingInfoModel();
            MasterCustomerSetup = new MasterCustomerSetupModel();
            InternalCreditInsuranceModel = new InternalCreditInsuranceModel();
        }
        public int Id { get; set; }

        /// <summary>
        /// Range(1, Int32.MaxValue) makes the default 0 from an unchosen dropdown fail with this
        /// message.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Client Name")]
        [DisplayName("Client Name(CR-1)")]
        public int ClientId { get; set; }

        [DisplayName("(CR-4)")]
        public string ClientCode { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Loan No")]
        [DisplayName("Loan No(CR-2)")]
        public int LoanNo { get; set; }

        /// <summary>
        /// RangeAttribute converts the string to int before comparing, so "0" fails and "12"
        /// passes. A null or empty string counts as valid here.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Customer Name")]
        [DisplayName("Customer Name(CR-3)")]
        public string CustomerId { get; set; }

        [DisplayName("(CR-5)")]
        public string CustomerCode { get; set; }
        
        public string PhoneSearch { get; set; }

        public int CustomerType { get; set; }


        public CustomerClientCreditInsuranceModel RefactoredCreditInsurance { get; set; }
        public InternalCreditInsuranceModel InternalCreditInsuranceModel { get; set; }

        public CustomerContactModel CustomerContactInfo { get; set; }
        public CustomerBillingInfoModel CustomerBillingInfo { get; set; }
        public MasterCustomerSetupModel MasterCustomerSetup { get; set; }
        public IEnumerable<CustomerContactModel> customerContactList { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            // Reads RefactoredCreditInsurance without a null check, relying on the constructor's
            // instance. Only the exact string "No" enters this block, so null or "Yes" skips the
            // email, limit, concentration and terms checks.
            if (RefactoredCreditInsurance.Refactored == "No")
            {
                if (CustomerContactInfo != null)
                {
                    // A whitespace-only email counts as missing. If CustomerContactInfo is null,
                    // the email check is skipped.
                    if (string.IsNullOrWhiteSpace(CustomerContactInfo.Email))
                    {
                        results.Add(new ValidationResult("Please Enter Email Address"));
                    }
                }
                
                if (MasterCustomerSetup.CreditLimit == null)
                {
                    results.Add(new ValidationResult("Please Enter Credit Limit"));
                }
                // Zero is treated as "not entered" for both Concentration and Terms.
                if (MasterCustomerSetup.Concentration == 0)
                {
                    results.Add(new ValidationResult("Please Enter Concentration"));
                }
                if (MasterCustomerSetup.Terms == 0)
                {
                    results.Add(new ValidationResult("Please Choose Terms"));
                }
            }

            if (MasterCustomerSetup != null)
            {
                // For example, NOASentDate set with empty notes gives an error. Notes present, or
                // both dates null, gives none.
                if (string.IsNullOrEmpty(MasterCustomerSetup.NOANotes) && (MasterCustomerSetup.NOASentDate != null || MasterCustomerSetup.NOAConfirmedDate != null))
                {
                    results.Add(new ValidationResult("Please Enter NOA Notes when NOA Sent or NOA Confirmed Date is Selected"));
                }
            }
            

            return results;
        }
    }
}
