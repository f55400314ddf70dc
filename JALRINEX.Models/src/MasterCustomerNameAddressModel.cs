/*
 * Holds one name-and-address entry for a master customer and validates it in two ways. Data
 * annotation attributes require a customer name, address 1, city and a phone in 123-123-1234 form.
 * Validate adds rules that depend on CustomerType: Client customers need a State, and NonClient
 * customers need a country code and a phone country code. Any other type gets only the attribute
 * checks.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class MasterCustomerNameAddressModel : SearchDetail, IValidatableObject
    {
        public Int32 Id { get; set; }

        public Nullable<Int32> ReferenceId { get; set; }

        [DisplayName("Customer Type")]
        public Int32 CustomerType { get; set; }

        [DisplayName("Refactor Customer No EC-1")]
        public string RefactoredCustomerNo { get; set; }

        public string OldRefactoredCustomerNo { get; set; }

        [DisplayName("Customer Name (EC-2)")]
        [Required(ErrorMessage = "Please Enter Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Address1 (EC-3)")]
        [Required(ErrorMessage = "Please Enter Address 1")]
        public string Address1 { get; set; }

        [DisplayName("Address2 (EC-4)")]
        public string Address2 { get; set; }

        [DisplayName("Suite No (EC-5)")]
        public string SuiteNo { get; set; }

        [DisplayName("Country")]
        public string Country { get; set; }

        [DisplayName("Country Code")]
        public Nullable<int> CountryCode { get; set; }

        [DisplayName("Country Code")]
        public string CountryCodeDisplay { get; set; }

        [DisplayName("Province")]
        public string Province { get; set; }

        [DisplayName("City (EC-6)")]
        [Required(ErrorMessage = "Please Enter City Name")]
        public string City { get; set; }

        [DisplayName("State (EC-7)")]
        public string State { get; set; }

        [DisplayName("Zip (EC-8)")]
        public string Zip { get; set; }

        [DisplayName("Country Postal Code (EC-10)")]
        public string PostalCode { get; set; }

        public string FormattedPhone { get; set; }

        public string CountryCodePhone { get; set; }

        /// <summary>
        /// Required rejects a missing phone, which the pattern alone lets through. The pattern
        /// needs exactly three digits, a dash, three digits, a dash and four digits, so
        /// 123-123-1234 passes while 1231231234 and (123) 123-1234 fail.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Customer Phone")]
        [DisplayName("Phone (EC-9)")]
        [RegularExpression("(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        public string Phone { get; set; }

        [DisplayName("Phone (EC-9)")]
        public string DisplayPhone { get; set; }

        [DisplayName("(EC-11)")]
        public bool IsClient { get; set; }

        public bool IsDBA { get; set; }

        public bool IsActive { get; set; }

        public Nullable<Int32> CreatedBy { get; set; }

        public Nullable<DateTimeOffset> CreatedOn { get; set; }

        [DisplayName("Website")]
        public string Website { get; set; }

        [DisplayName("Year Established")]
        public Nullable<DateTimeOffset> YearEstablished { get; set; }


        /// <summary>
        /// Each failed rule adds its own result, so one call can return several. The results carry
        /// no member name, so they belong to the model as a whole rather than to a field. Example:
        /// a NonClient with CountryCode 0 and an empty CountryCodePhone yields two messages.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errorMessages = new List<ValidationResult>();
            if (CustomerType == (int)CustomerTypeEnum.NonClient)
            {
                // A missing CountryCode (null) and an explicit 0 both fail this check.
                if (CountryCode == null || CountryCode == 0)
                {
                    errorMessages.Add(new ValidationResult("Please Enter Country Code"));
                }
            }
            // Only null fails here, so unlike the phone country code check, an empty State string
            // is not caught by this test.
            if (CustomerType == (int)CustomerTypeEnum.Client && State == null)
            {
                errorMessages.Add(new ValidationResult("Please Enter State"));
            }
            if (CustomerType == (int)CustomerTypeEnum.NonClient && string.IsNullOrEmpty(CountryCodePhone))
            {
                errorMessages.Add(new ValidationResult("Please Enter Country Code For Customer Phone "));
            }
            return errorMessages;
        }

    }
}
