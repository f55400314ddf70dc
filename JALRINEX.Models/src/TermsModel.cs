/*
 * Form model for a terms record: Name is required, Days must be 0 to 365 and DiscountPercent must
 * not be negative. A null Days or DiscountPercent passes, because Range skips empty values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class TermsModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter Terms Name.")]
        [DisplayName("Terms Name")]
        public string Name { get; set; }

        [DisplayName("Number of Days")]
        [Range(typeof(int), "0", "365", ErrorMessage = "Number of Days  must be a positive number and within 365 days")]
        public int? Days { get; set; }

        [DisplayName("Discount Percent")]
        [Range(0d, double.MaxValue, ErrorMessage = "Discount Percent  must be a positive decimal number")]
        public decimal? DiscountPercent { get; set; }
    }
}
