/*
 * Header row for a customer statement: customer id, name, number and address, plus the total
 * receivable and its aging buckets, with all amounts nullable. Days_91 is the last bucket, so
 * unlike CustomerAgingListModel there is no separate 91-120 and 120+ split.
 */
namespace JALRINEX.Models
{
    public class JALRINEX_SP_GetCustomerStatementReportData_Result : BaseEntity
    {
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string CustomerNo { get; set; }
        public decimal? TotalAR { get; set; }
        public decimal? Current { get; set; }
        public decimal? Days_1_30 { get; set; }
        public decimal? Days_31_60 { get; set; }
        public decimal? Days_61_90 { get; set; }
        public decimal? Days_91 { get; set; }
    }
}
