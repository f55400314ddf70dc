/*
 * Two row types whose names follow a stored procedure result pattern. One gives a client's aging
 * buckets and the other gives the amounts for each subloan.
 */
namespace JALRINEX.Models
{
    /// <summary>
    /// Data Access Layer Models
    /// </summary>
    public class jalrinex_sp_GetClientList_Result : BaseEntity
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// The buckets are nullable here, unlike those in ClientAgingListModel, so a null bucket
        /// must be handled before any arithmetic.
        /// </summary>
        public decimal? Current_ { get; set; }
        public decimal? Days_1_30 { get; set; }
        public decimal? Days_31_60 { get; set; }
        public decimal? Days_61_90 { get; set; }
        public decimal? Days_91_120 { get; set; }
        public decimal? Days_Above120 { get; set; }
        public decimal? Subtotal { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusbyType_Result : BaseEntity
    {
        public int Id { get; set; }
        public string SubLoanNo { get; set; }
        public decimal? GrossAmount { get; set; }
        public decimal? IneligibleAmount { get; set; }
        public decimal? NetEligibleAmount { get; set; }
        public decimal? xAdvanceRate { get; set; }
        public decimal? GrossAvailable { get; set; }
        public decimal? FundsEmployed { get; set; }
        /// <summary>
        /// EstimatedFee is the only non-nullable amount in this row and reads 0 when it has no
        /// value.
        /// </summary>
        public decimal EstimatedFee { get; set; }
    }
}
