/*
 * Holds one row of a participant transfer approval grid: source and target client and sub loan
 * setup ids with their names, the transfer amount, request date, user and notes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
  public  class ParticipantApprovalModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public int? FromClientId { get; set; }

        [DisplayName("Client Name")]
        public string FromClientName { get; set; }

        /// <summary>
        /// Labelled Loan Type, though the value is the nullable sub loan setup id; SubLoanType is a
        /// separate string.
        /// </summary>
        [DisplayName("Loan Type")]
        public int? FromSubLoanSetupId { get; set; }
        public int participantId { get; set; }
        public string ParticipantName { get; set; }

        [DisplayName("Date Requested")]
        public DateTimeOffset? DateRequested { get; set; }

        [DisplayName("Amount")]
        public decimal TransferAmount { get; set; }

        public int? ToClientId { get; set; }

        [DisplayName("To Client Name")]
        public string ToClientName { get; set; }

        [DisplayName("To Loan Type")]
        public int? ToSubLoanSetupId { get; set; }

        [DisplayName("User")]
        public string User { get; set; }

        /// <summary>
        /// Notes and Notestring both carry the Notes label.
        /// </summary>
        [DisplayName("Notes")]
        public string Notes { get; set; }

        [DisplayName("Notes")]
        public string Notestring { get; set; }
        public string SubLoanType { get; set; }
    }
}
