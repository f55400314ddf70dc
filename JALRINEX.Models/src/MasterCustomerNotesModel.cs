/*
 * Holds one note on a master customer, with its date, author and text, and data annotation checks
 * on the customer, the author and the text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class MasterCustomerNotesModel
    {
        public Int64 Id { get; set; }


        /// <summary>
        /// Int32 defaults to 0, so a CustomerId left unset fails this Range check, as does ActionBy
        /// below.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage ="required CustomerId")]
        public Int32 CustomerId { get; set; }

        [DisplayName("Date (EN-1)")]
        public Nullable<DateTimeOffset> ActionDate { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "required Notes By")]
        [DisplayName("Notes By (EN-2)")]
        public Int32 ActionBy { get; set; }

        [DisplayName("Notes By (EN-2)")]
        public string ActionByName { get; set; }

        [Required(ErrorMessage ="Please Enter Notes")]
        [DisplayName("Notes (EN-3)")]
        public string Notes { get; set; }
    }
}
