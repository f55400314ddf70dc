/*
 * Holds the company and contact details entered for a client, with data-annotation rules that
 * apply wherever these attributes are validated. Text fields marked Required reject null, empty or
 * whitespace-only input. Patterns check the zip, phone, fax and email shapes. The three lookup ids
 * use Range, so their default of 0 fails until a choice is made. The last three properties carry
 * no attributes and are left to calling code.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class ClientDetailModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter Company Name.")]
        [DisplayName("Company Name (CL-1)")]
        public string CompanyName { get; set; }

        [Required(ErrorMessage = "Please Enter Contact Name.")]
        [DisplayName("Contact Name (CL-2)")]
        public string ContactName { get; set; }

        [Required(ErrorMessage = "Please Enter Position at the Company.")]
        [DisplayName("Position at Company (CL-3)")]
        public string Designation { get; set; }

        [Required(ErrorMessage = "Please Enter Address.")]
        [DisplayName("Address (CL-4)")]
        public string Address { get; set; }

        [Required(ErrorMessage = "Please Enter City.")]
        [DisplayName("City (CL-5)")]
        public string City { get; set; }

        [Required(ErrorMessage = "Please Select State.")]
        [DisplayName("State (CL-6)")]
        public string State { get; set; }

        [Required(ErrorMessage = "Please Enter Zip.")]
        [RegularExpression(@"(^\d{5}(-\d{4})?$)", ErrorMessage = "Please Enter Valid Zip eg: 12345 (or) 12345-1234")]
        [DisplayName("Zip (CL-7)")]
        public string Zip { get; set; }

        [Required(ErrorMessage = "Please Enter Phone Number eg : 123-123-1234")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Phone Number eg : 123-123-1234")]
        [DisplayName("Phone (CL-8)")]
        public string Phone { get; set; }

        /// <summary>
        /// Fax has no Required, and RegularExpression lets null or empty text through, so Fax is
        /// optional but must look like 123-123-1234 when it is given.
        /// </summary>
        [DisplayName("Fax (CL-9)")]
        [RegularExpression(@"(^[0-9]{3}-[0-9]{3}-[0-9]{4}$)", ErrorMessage = "Please Enter Valid Fax Number eg : 123-123-1234")]
        public string Fax { get; set; }

        [Required(ErrorMessage = "Please Enter Email Address.")]
        [RegularExpression(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", ErrorMessage = "Please enter valid email address")]
        [DisplayName("Email (CL-10)")]
        public string Email { get; set; }

        [DataType(DataType.Url, ErrorMessage="Please Enter Valid Website URL")]
        [DisplayName("Website (CL-11)")]
        public string Website { get; set; }

        [DisplayName("Company/Industry Description (CL-12)")]
        public string CompanyDesc { get; set; }

        /// <summary>
        /// Range starts at 1, so an unset Source of 0 fails with the select message, while any
        /// positive id such as 3 passes; UnderWriter and BDOId follow the same rule.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Source.")]
        [DisplayName("Source (CL-13)")]
        public int Source { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Select UnderWriter.")]
        [DisplayName("UnderWriter (CL-14)")]
        public int UnderWriter { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Select BDO.")]
        [DisplayName("BDO (CL-15)")]
        public int BDOId { get; set; }

        [DisplayName("Archive Notes (CL-16)")]
        public string ArchiveNotes { get; set; }

        public int? WorkFlowRuleId { get; set; }
        public bool IsNotEmail { get; set; }
        public DateTimeOffset? ApprovedDate { get; set; }


    }
}
