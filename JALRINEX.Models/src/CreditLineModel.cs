/*
 * Holds credit line data in three shapes. CreditLineModel wraps one record, a record list and a
 * batch. CreditLineRecordModel is one customer's extracted credit line plus the result of matching
 * it to an existing customer. IXRERIACreditLineChangesModel is a row in a grid of line changes,
 * which also carries paging, column, ordering and search request values. The row fields and the
 * grid request values share one object.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CreditLineModel
    {
        public CreditLineModel()
        {
            // Only the single record and the batch are created here. lstCreditLineRecord stays
            // null until assigned.
            creditLineRecord = new CreditLineRecordModel();
            batchProcess = new BatchProcessModel();
        }

        public CreditLineRecordModel creditLineRecord { get; set; }
        public IEnumerable<CreditLineRecordModel> lstCreditLineRecord { get; set; }
        public BatchProcessModel batchProcess { get; set; }
    }

    public class CreditLineRecordModel
    {
        public int Id { get; set; }
        public int? BatchId { get; set; }
        public DateTimeOffset? DateOfExtract { get; set; }
        public string ClientGroupNo { get; set; }
        public string ClientNo { get; set; }
        public string IXRERIACustomerNo { get; set; }
        public string ClientCustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress1 { get; set; }
        public string CustomerAddress2 { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerState { get; set; }
        public string CustomerZipCode { get; set; }
        public decimal? CreditLineAmount { get; set; }
        public string CreditWithdrawnCode { get; set; }
        public decimal? ARBalance { get; set; }
        /// <summary>
        /// The Matched* fields hold the looked-up values when IsMatched is set. The New* fields
        /// hold the proposed replacement, so a change can be compared against the matched values.
        /// </summary>
        public bool IsMatched { get; set; }
        public int? MatchedCustomerId { get; set; }
        public int? MatchedLineTypeId { get; set; }
        public decimal? MatchedLineAmount { get; set; }
        public string MatchedCreditCodeName { get; set; }
        public int? NewLineTypeId { get; set; }
        public string NewCreditCodeName { get; set; }
        /// <summary>
        /// These are two separate flags: one records that the amount differs and the other that it
        /// was applied. ErrorMessage holds the failure text for this record.
        /// </summary>
        public bool IsLineAmountChanged { get; set; }
        public bool IsLineAmountUpdated { get; set; }
        public string ErrorMessage { get; set; }
        public int? CreatedBy { get; set; }
    }


    /// <summary>
    /// Inherits search details and adds grid paging and sorting. Start and Length give the page
    /// offset and size, and Draw is kept as its own value.
    /// </summary>
    public class IXRERIACreditLineChangesModel : GridServerProcess.SearchDetail
    {
        public int? Id { get; set; }
        [DisplayName("JALRINEX Customer No (RM-2)")]
        public string JALRINEXCustomerNo { get; set; }
        [DisplayName("IXRERIA Customer No (RM-3)")]
        public string RefactorCustomerNo { get; set; }
        [DisplayName("Customer Name (RM-4)")]
        public string CustomerName { get; set; }
        [DisplayName("OldLineType (RM-5)")]
        public string OldLineType { get; set; }
        [DisplayName("NewLineType (RM-6)")]
        public string NewLineType { get; set; }
        public DateTimeOffset DateOfUpdate { get; set; }
        [DisplayName("Old Line Amount")]
        public decimal? OldLineAmount { get; set; }
        [DisplayName("New Line Amount")]
        public decimal? NewLineAmount { get; set; }
        public string Status { get; set; }
        [DisplayName("Error Message")]
        public string Exception { get; set; }
        /// <summary>
        /// CustomerId is a string here, and its label reads Customer Name.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }
        [DisplayName("Line Type")]
        public int LineType { get; set; }
        [DisplayName("Date of Update")]
        public DateTimeOffset? UpdatedDate { get; set; }

        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public GridServerProcess.ColumnRequestItem[] Columns { get; set; }
        public GridServerProcess.OrderRequestItem[] Order { get; set; }
        public GridServerProcess.SearchRequestItem Search { get; set; }
        public string ReportType { get; set; }
    }
}
