/*
 * Holds a loan adjustment entry. Range rejects an unselected adjustment type of 0, and Required
 * rejects a null amount or missing notes, though an amount of 0 still passes.
 */
using JALRINEX.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientLoanAdjustMentModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }

        [DisplayName("Adjustment Type (CM-33)"), Range(1, int.MaxValue, ErrorMessage = "Please Select Adjustment Type")]
        public int AdjustmentTypeId { get; set; }

        [DisplayName("Fee Type (CM-34)")]
        public int FeeTypeId { get; set; }

        [DisplayName("Loan Adjustment Amount (CM-35)"), Required(ErrorMessage = "Please Enter Loan Adjustment Amount")]
        public decimal? LoanAdjustmentAmount { get; set; }

        [DisplayName("Notes (CM-36)"), Required(ErrorMessage = "Please Enter Notes")]
        public string Notes { get; set; }
    }
}
