/*
 * Holds a loan adjustment entered through participant maintenance: adjustment and fee types,
 * amount and notes.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ParticipantLoanAdjustmentModel : BaseModel
    {

        public int Id { get; set; }

        public int ClientId { get; set; }

        public int MaintenanceId { get; set; }

        [DisplayName("Adjustment Type (PM-15)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Adjustment Type")]
        public int AdjustmentTypeId { get; set; }

        /// <summary>
        /// Has no Range rule, so unlike AdjustmentTypeId a fee type of 0 passes.
        /// </summary>
        [DisplayName("Fee Type (PM-16)")]
        public int FeeTypeId { get; set; }

        /// <summary>
        /// Nullable, so an empty box fails Required; no range is set, so any value, including zero
        /// or a negative, passes.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Loan Adjustment Amount")]
        [DisplayName("Loan Adjustment Amount (PM-17)")]
        public decimal? LoanAdjustmentAmount { get; set; }

        [Required(ErrorMessage = "Please Enter Notes")]
        [DisplayName("Notes (PM-18)")]
        public string Notes { get; set; }
    }
}
