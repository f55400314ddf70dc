/*
 * Defines the row models for a funding history list. fnSplitString_Result holds one split string
 * value. FundingHistoryListModel extends SearchDetail with one transaction's client, participant,
 * date, amount, reference and type. Its constructor builds the search and menu access objects
 * behind private setters, so code outside the class can change their contents but cannot replace
 * them.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class fnSplitString_Result : BaseEntity
    {
        public string splitdata { get; set; }
    }
    #region Funding history and Consolidated Statements

    public class FundingHistoryListModel : SearchDetail
    {
        public FundingHistoryListModel()
        {
            FundingHistorySearch = new FundingHistorySearchModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        #region Basic
        public int Id { get; set; }
        public int ClientId { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        public int ParticipantId { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        /// <summary>
        /// Nullable, so a row may have no transaction date.
        /// </summary>
        [DisplayName("Date")]
        public DateTimeOffset? TransactionDate { get; set; }
        [DisplayName("Amount")]
        public decimal AmountApproved { get; set; }
        [DisplayName("Ref No.")]
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// TypeId and TypeName both carry the Type label: one is the id, the other its display
        /// text.
        /// </summary>
        [DisplayName("Type")]
        public int? TypeId { get; set; }
        [DisplayName("Type")]
        public string TypeName { get; set; }
        public FundingHistorySearchModel FundingHistorySearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
        #endregion
    }
    #endregion
}
