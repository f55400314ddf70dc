/*
 * Describes one participant funding history entry: date, client, participant, ACH value, approved
 * amount, type and reference number. The constructor creates FundingHistoryList, so a new instance
 * already has one.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel;
using Newtonsoft.Json;

namespace JALRINEX.Models
{
    public class ParticipantFundingHistoryModel
    {
        public ParticipantFundingHistoryModel()
        {
            FundingHistoryList = new FundingHistoryListModel();
        }

        public int Id { get; set; }

        public int ClientId { get; set; }

        public int WorkflowRuleId { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        public int ParticipantId { get; set; }

        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }

        [DisplayName("ACH")]

        public string ACH { get; set; }

        /// <summary>
        /// Non-nullable, so an entry with no amount reads 0; it is shown under the label Amount.
        /// </summary>
        [DisplayName("Amount")]
        public decimal AmountApproved { get; set; }

        /// <summary>
        /// TypeId and TypeName share the label Type.
        /// </summary>
        [DisplayName("Type")]
        public int? TypeId { get; set; }

        [DisplayName("Type")]
        public string TypeName { get; set; }

        [DisplayName("Ref No.")]
        public string ReferenceNumber { get; set; }

        public FundingHistoryListModel FundingHistoryList { get; set; }

    }
}
