/*
 * Captures one business owner's personal, contact and credit details for a client, with
 * data-annotation rules on most fields. Required rejects null and blank values. Only Email adds a
 * pattern, so other fields whose messages cite a format accept any non-blank text. The two Range
 * fields are nullable and have no Required, so a missing value passes and only entered values are
 * bounded.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OwnerInfoModel : BaseModel
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public string Suffix { get; set; }

        [Required(ErrorMessage = "Please Enter First Name.")]
        [DisplayName("First Name (C-1)")]
        public string FirstName { get; set; }

        [DisplayName("Middle Name (C-2)")]
        public string MiddleName { get; set; }

        [Required(ErrorMessage = "Please Enter Last Name.")]
        [DisplayName("Last Name (C-3)")]
        public string LastName { get; set; }

        /// <summary>
        /// This is nullable, so Required fails only when no date is set; any date value is
        /// otherwise accepted.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Date Of Birth.")]
        [DisplayName("Date Of Birth (C-4)")]
        public DateTimeOffset? DateOfBirth { get; set; }

        [Required(ErrorMessage = "Please Enter Title.")]
        [DisplayName("Title (C-5)")]
        public string Title { get; set; }

        [Required(ErrorMessage = "Please Enter Valid SSN eg: 123-12-1234")]
        [DisplayName("SSN (C-6)")]
        public string SSN { get; set; }

        [Required(ErrorMessage = "Please Enter Address.")]
        [DisplayName("Address (C-7)")]
        public string Address { get; set; }

        [Required(ErrorMessage = "Please Enter City.")]
        [DisplayName("City (C-8)")]
        public string City { get; set; }

        [Required(ErrorMessage = "Please Select State.")]
        [DisplayName("State (C-9)")]
        public string State { get; set; }

        [Required(ErrorMessage = "Please Enter Valid Postal Zip Code. eg: 12345")]
        [DisplayName("Zip (C-10)")]
        public string Zip { get; set; }

        [Required(ErrorMessage = "Please Enter Valid Home Phone Number eg : 123-123-1234")]
        [DisplayName("Home Phone (C-11)")]
        public string HomePhone { get; set; }

        [Required(ErrorMessage = "Please Enter Valid Cell Phone Number eg : 123-123-1234")]
        [DisplayName("Cell Phone (C-12)")]
        public string CellPhone { get; set; }

        [Required(ErrorMessage = "Please Enter Email Address.")]
        [DisplayName("Email (C-13)")]
        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessage = "Please enter valid Email address")]
        public string Email { get; set; }

        /// <summary>
        /// Range has no upper bound below int.MaxValue: null passes, 0 or -5 fail, and both 25 and
        /// 150 pass.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage="Please Enter Percentage Value for OwnerShip %")]
        [DisplayName("Ownership % (C-14)")]
        public int? Ownership { get; set; }

        /// <summary>
        /// This is non-nullable, so an unset flag reads as false; IsEmail and IsLicense behave the
        /// same way.
        /// </summary>
        [DisplayName("Declared Personal Bankruptcy (C-15)")]
        public Boolean Bankruptcy { get; set; }

        /// <summary>
        /// Same rule as Ownership: null passes, 0 fails, and any positive score such as 720 passes.
        /// </summary>
        [DisplayName("Credit Score (C-16)")]
        [Range(1, int.MaxValue, ErrorMessage="Please Enter Integer for Credit Code")]
        public int? CreditScore { get; set; }

        [Required(ErrorMessage = "Please Enter Date Of Credit Score.")]
        [DisplayName("Date Of Credit Score (C-17)")]
        public DateTimeOffset? DateOfCreditScore { get; set; }

        [DisplayName("Driver's License (C-18)")]
        public string DriverLicense { get; set; }

        [DisplayName("Is Selected For Email")]
        public bool IsEmail { get; set; }
        /// <summary>
        /// Shares its display label with DriverLicense, so both render under the same caption, and
        /// it carries no validation.
        /// </summary>
        [DisplayName("Driver's License (C-18)")]
        public string DriverLicenceDataString { get; set; }

        public bool IsLicense { get; set; }
        /// <summary>
        /// Defaults to 0 when unset; no attribute here requires a document.
        /// </summary>
        public int DocumentId { get; set; }
    }
}
