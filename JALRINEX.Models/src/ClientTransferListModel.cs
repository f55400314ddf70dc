/*
 * Describes one row of a client-to-client transfer list: a selection flag, source and target
 * client and sub-loan ids, the amount, the user and notes. The ids are nullable, so a row can lack
 * either side, while TransferAmount defaults to 0.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
   
    public class ClientTransferListModel
    {
        public int Id { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int? FromClientId { get; set; }
        [DisplayName("Client Name")]
        public string FromClientName { get; set; }
        public int? FromSubLoanSetupId { get; set; }
        [DisplayName("Date Requested")]
        public DateTimeOffset? DateRequested { get; set; }
        [DisplayName("Amount")]
        public decimal TransferAmount { get; set; }
        public int? ToClientId { get; set; }
        [DisplayName("To Client")]
        public string ToClientName { get; set; }
        public int? ToSubLoanSetupId { get; set; }
        [DisplayName("User")]
        public string User { get; set; }
        [DisplayName("Notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Notestring carries the same Notes label as Notes, so a generated view shows two columns
        /// captioned Notes.
        /// </summary>
        [DisplayName("Notes")]
        public string Notestring { get; set; }
        /// <summary>
        /// SubLoanType is a string here, unlike the numeric ids beside it.
        /// </summary>
        public string SubLoanType { get; set; }
    }
}
