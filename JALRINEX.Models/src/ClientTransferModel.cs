/*
 * Holds a transfer to another client's sub loan. Range rejects an unselected 0 for the client and
 * sub loan, and Required rejects a null amount.
 */
using JALRINEX.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientTransferModel
    {
        [DisplayName("To Client Name (CM-38)"), Range(1, int.MaxValue, ErrorMessage = "Please Select To Client Name (CM-38)")]
        public int ToClientId { get; set; }
        [DisplayName("To Client No (CM-39)")]
        public string ToClientNo { get; set; }
        [DisplayName("Sub Loan (CM-42a)"), Range(1, int.MaxValue, ErrorMessage = "Please Select Sub Loan (CM-42a)")]
        public int ToSubLoanSetupId { get; set; }
        [DisplayName("(CM-42b)")]
        public string ToLoanTypeName { get; set; }
        [DisplayName("Notes (CM-40)")]
        public string Notes { get; set; }
        [DisplayName("Enter the Amount (CM-41)"), Required(ErrorMessage = "Please Enter the Amount  (CM-41)")]
        public decimal? TransferAmount { get; set; }
        public int CreatedBy { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
