/*
 * Holds one customer contact with required name, phone and email, checked by pattern attributes,
 * plus optional title, fax, extension and an emailing flag.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    public class MasterCustomerContactsModel
    {
        public bool IsSelect { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so Required rejects a contact with no customer chosen.
        /// </summary>
        [Required(ErrorMessage = "Please Select Customer")]
        public int? CustomerId { get; set; }
        [DisplayName("Name (ECC-1)")]
        [Required(ErrorMessage = "Please Enter Contact Name")]
        public string ContactName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Title (ECC-2)")]
        public string ContactTitle { get; set; }
        /// <summary>
        /// The pattern needs exactly three digits, dash, three digits, dash, four digits:
        /// "123-456-7890" passes, while "1234567890" and "123 456 7890" fail.
        /// </summary>
        [DisplayName("Phone (ECC-3)")]
        [Required(ErrorMessage = "Please Enter Phone Number")]
        [RegularExpression("(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        public string Phone { get; set; }
        [DisplayName("Email (ECC-4)")]
        [Required(ErrorMessage = "Please Enter Email Address ")]
        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessage = "Please Enter Valid Email Address")]
        public string Email { get; set; }
        [DisplayName("Fax (ECC-5)")]
        public string Fax { get; set; }
        [DisplayName("Ext (ECC-6)")]
        public string Ext { get; set; }
        /// <summary>
        /// Boolean and text forms of the emailing flag, both labelled "Emailing".
        /// </summary>
        [DisplayName("Emailing")]
        public bool IsEmail { get; set; }
        [DisplayName("Emailing")]
        public string IsEmailText { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedBy { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is default(DateTimeOffset), the minimum value, not null.
        /// </summary>
        public DateTimeOffset CreatedOn { get; set; }
    }
}
