/*
 * Request to reverse a transaction: both ids must be 1 or more, so the default of 0 fails.
 * ReversalNotes is required, which rejects null, empty or whitespace-only text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class TransactionReversalModel
    {
        [DisplayName("Id")]
        [Range(1, int.MaxValue, ErrorMessage = "Please provide TransactionId")]
        public int TransactionId { get; set; }
        [DisplayName("Modified By")]
        [Range(1, int.MaxValue, ErrorMessage = "Please pass UserId")]
        public int ModifiedBy { get; set; }
        [DisplayName("Notes")]
        [Required(ErrorMessage = "Please enter Reversal Notes")]
        public string ReversalNotes { get; set; }
    }
}
