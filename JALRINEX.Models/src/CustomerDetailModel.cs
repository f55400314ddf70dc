/*
 * Entry form for a new customer, with a nested credit-insurance model. The constructor sets the
 * starting state: a new CustomerCreditInsuranceModel, CustomerType true, Country "USA", IsClient
 * false, and DateCreated as today's local date text. Attributes require the name, address,
 * country, city and phone, and check the zip, phone and fax formats. Validate adds rules keyed on
 * the CustomerType flag. When it is true, State is required. When it is false, both CountryCode
 * and CountryCodePhone are required. ClientListFilteredModel is a separate pair of int filters
 * with no rules.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerDetailModel : BaseModel, IValidatableObject
    {
        public CustomerDetailModel()
        {
            CreditInsurance = new CustomerCreditInsuranceModel();
            CustomerType = true;
            Country = "USA";
            // Uses local time. In a custom format, "/" becomes the current culture's date
            // separator, so under a culture using "." the result uses dots. A posted DateCreated
            // replaces this value during binding.
            DateCreated = DateTimeOffset.Now.ToString("MM/dd/yyyy");
            IsClient = false;
        }
        public int Id { get; set; }
        public int ClientId { get; set; }

        [Required(ErrorMessage = "Please Enter Customer Name")]
        [DisplayName("Customer Name (NC-1)")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Drives Validate: the true branch checks State, and the false branch checks the two
        /// country codes.
        /// </summary>
        public bool CustomerType { get; set; }

        [Required(ErrorMessage = "Please Enter Address")]
        [DisplayName("Address1 (NC-2)")]
        public string Address1 { get; set; }

        [DisplayName("Address2 (NC-3)")]
        public string Address2 { get; set; }

        [DisplayName("SuiteNo (NC-4)")]
        public string SuiteNo { get; set; }

        [Required(ErrorMessage = "Please Enter Country")]
        [DisplayName("Country (NC-5)")]
        public string Country { get; set; }

        [Required(ErrorMessage = "Please Enter City")]
        [DisplayName("City (NC-6)")]
        public string City { get; set; }

        [DisplayName("State (NC-7)")]
        public string State { get; set; }

        [DisplayName("Province (NC-8)")]
        public string Province { get; set; }

        /// <summary>
        /// The first alternative matches five digits, and the second adds an optional dash-and-four
        /// suffix. So 12345 and 12345-1234 pass, while 1234 fails. An empty zip passes, since there
        /// is no Required.
        /// </summary>
        [RegularExpression(@"((^\d{5}?$)|(^\d{5}(-\d{4})?$))", ErrorMessage = "Please enter valid zip eg: 12345 (or) 12345-1234")]
        [DisplayName("Zip (NC-9)")]
        public string Zip { get; set; }

        [DisplayName("Country Postal Code (NC-10)")]
        public string PostalCode { get; set; }

        [DisplayName("WebSite (NC-14)")]
        public string WebSite { get; set; }

        public string CountryCodePhone { get; set; }
        /// <summary>
        /// Requires exactly three, three and four digits joined by dashes. For example,
        /// 123-123-1234 passes, while 1231231234 and (123) 123-1234 fail.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Customer Phone")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        [DisplayName("Customer Phone (NC-11)")]
        public string Phone { get; set; }

        /// <summary>
        /// Has no attributes, so nothing validates it.
        /// </summary>
        public string FormattedPhone { get; set; }

        [DisplayName("Country Code (NC-12)")]
        public int CountryCode { get; set; }

        /// <summary>
        /// Optional; when given, it must match the same 123-123-1234 pattern as Phone.
        /// </summary>
        [DisplayName("Customer Fax (NC-13)")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Fax Number eg : 123-123-1234")]
        public string Fax { get; set; }

        [DisplayName("Customer No. (NC-15)")]
        public string CustomerNo { get; set; }

        [DisplayName("Date Created (NC-25)")]
        public string DateCreated { get; set; }

        public string StatusDesc { get; set; }
        
        public bool IsDBA { get; set; }
        public bool IsClient { get; set; }
        public int? ReferenceId { get; set; }

        [DisplayName("Email Address (CR-33)")]
        public string Email { get; set; }

        [DisplayName("Contact Name (CR-26)")]
        public string ContactName { get; set; }


        public CustomerCreditInsuranceModel CreditInsurance { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            // For example, CustomerType false with CountryCode 0 and an empty CountryCodePhone
            // gives two errors, and State is not checked. CustomerType true with an empty State
            // gives one error.
            if (CustomerType == false) {
                if (CountryCode == 0) {
                    results.Add(new ValidationResult("Please Enter Country Code"));
                }
            }
            if (CustomerType == true) {
                if ( string.IsNullOrEmpty(State)) {
                    results.Add(new ValidationResult("Please Enter State"));
                }
            }

            if(CustomerType == false)
            {
                if(string.IsNullOrEmpty(CountryCodePhone))
                {
                    results.Add(new ValidationResult("Please Enter Country Code for Customer Phone"));
                }
            }

            return results;
        }
    }
    /// <summary>
    /// Two int filters, loan type and client type, with no validation.
    /// </summary>
    public class ClientListFilteredModel
    {
        public int LoanType { get; set; }
        public int ClientType { get; set; }
    }
}
