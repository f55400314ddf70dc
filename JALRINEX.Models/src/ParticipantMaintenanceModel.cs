/*
 * Top-level model for a participant maintenance form. It holds the action, participant, client,
 * sub loan, date and transaction number, plus one sub model each for funding, cash, loan
 * adjustment and transfer. The constructor creates all four sub models and fills in defaults, so
 * the form opens with values in place.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ParticipantMaintenanceModel : BaseModel
    {
        public ParticipantMaintenanceModel()
        {
            this.ParticipantFunding = new ParticipantFundingModel();
            this.ParticipantCash = new ParticipantCashModel();
            this.ParticipantLoanAdjustment = new ParticipantLoanAdjustmentModel();
            this.ParticipantTransfer = new ParticipantTransferModel();

            // Defaults to the current moment; the user may change it, and Required still applies.
            TransactionDate = DateTimeOffset.Now;
            // Placeholder text that satisfies Required, so the form validates before a real number
            // is assigned.
            TransactionNo = "Auto Generated";

        }

        public int Id { get; set; }


        /// <summary>
        /// The four Range rules from 1 each reject 0, the default of an unset int, with their own
        /// select message.
        /// </summary>
        [DisplayName("Action (PM-1)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Action")]
        public int ParticipantMaintenanceTypeId { get; set; }


        [DisplayName("Participant Name (PM-3)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Participant")]
        public int ParticipantId { get; set; }

        [DisplayName("Client Name (PM-4)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Client")]
        public int ClientId { get; set; }

        [DisplayName("Sub Loan No (PM-5)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Sub Loan No")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("(PM-5a)")]
        public string LoanTypeName { get; set; }

        [DisplayName("Participant No.(PM-6)")]
        public string ParticipantNo { get; set; }

        [DisplayName("Date (PM-10)")]
        [Required(ErrorMessage = "Please Enter Transaction Date")]
        public DateTimeOffset? TransactionDate { get; set; }

        [DisplayName("Transaction No (PM-11)")]
        [Required(ErrorMessage = "Please Enter Transaction No")]
        public string TransactionNo { get; set; }


        public ParticipantFundingModel ParticipantFunding { get; set; }

        public ParticipantCashModel ParticipantCash { get; set; }

        public ParticipantLoanAdjustmentModel ParticipantLoanAdjustment { get; set; }

        public ParticipantTransferModel ParticipantTransfer { get; set; }
    }
}
