/*
 * Holds an amount set aside as ineligible for a client, with a required amount and description.
 * Total is nullable and has no validation rule. ClientId may be null.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class InEligibleSetAsideModel : BaseModel
    {
        public int Id { get; set; }

        public int? ClientId { get; set; }

        [Required(ErrorMessage ="Please Enter Amount")]
        [DisplayName("Amount (IS-1)")]
        public decimal? Amount { get; set; }

        [Required(ErrorMessage = "Please Enter Description")]
        [DisplayName("Description")]
        public string Description { get; set; }

        [DisplayName("Total (IS-2)")]
        public decimal? Total { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }    
    }
}
