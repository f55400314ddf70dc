/*
 * Defines the order record and three grid search response types. Order holds an order's ids,
 * dates, amounts and reference numbers, with references to its client, customer and terms beside
 * the matching id fields. The three response classes add no members; each closes
 * GridServerProcess.SearchResponse over one list model, giving callers a named type for that
 * grid's result.
 */
using System;

namespace JALRINEX.Models
{
    public class Order : BaseEntity
    {

        public int Id { get; set; }
        /// <summary>
        /// ClientId, CustomerId and TermsId are non-nullable, so an order built without setting
        /// them carries 0 rather than null.
        /// </summary>
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public Nullable<int> ReasonCodeId { get; set; }
        public Nullable<int> OrdSentToIXRERIA { get; set; }
        public bool IsArchive { get; set; }
        public string PONumber { get; set; }
        public Nullable<System.DateTimeOffset> OrderDate { get; set; }
        public Nullable<System.DateTimeOffset> ShipDate { get; set; }
        public Nullable<System.DateTimeOffset> CancelDate { get; set; }
        public Nullable<System.DateTimeOffset> OrderApprovedDate { get; set; }
        public int TermsId { get; set; }
        public string ClientLogNo { get; set; }
        /// <summary>
        /// OrderAmount and ApprovedAmount are separate nullable values; nothing here compares them
        /// or requires an approved amount.
        /// </summary>
        public Nullable<decimal> OrderAmount { get; set; }
        public Nullable<decimal> ApprovedAmount { get; set; }
        public string JALRINEXDecisionNo { get; set; }
        public string IXRERIAReferenceNo { get; set; }
        public string CreditApproverNo { get; set; }
        public Nullable<System.DateTimeOffset> OrderReceiptDate { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<System.DateTimeOffset> DecisionDate { get; set; }
        /// <summary>
        /// Each reference mirrors an id above, and this class does not keep the pair in step.
        /// </summary>
        public virtual ClientDetail ClientDetail { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual Terms Term { get; set; }
    }

    public class OrderPendingListResponseModel : GridServerProcess.SearchResponse<OrderPendingListModel>
    {

    }
    public class OrderArchiveListResponseModel : GridServerProcess.SearchResponse<OrderArchiveListModel>
    {

    }
    public class OrderHistoryResponseModel : GridServerProcess.SearchResponse<OrderHistoryListModel>
    {

    }
}
