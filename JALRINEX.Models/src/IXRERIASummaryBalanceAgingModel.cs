/*
 * Flat row shape for a summary balance aging line per master customer, with address and phone,
 * outstanding amount, aging buckets, credits and disputed amount. Every amount is a string, so
 * arithmetic needs parsing first. The buckets run Current, 1-9, 10-30, 31-60, 61-90 and above 90,
 * unlike the 30-day buckets in ClientAgingSummaryModel.
 */
namespace JALRINEX.Models
{
    public class IXRERIASummaryBalanceAgingModel
    {
        public int Id { get; set; }
        public string RefactorTypeNo { get; set; }  
        public string RecordType { get; set; }
        public string RefactorNumber { get; set; }
        public string MasterCustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
        public string AmountOutstanding { get; set; }
        public string Current { get; set; }
        public string Days_1_9 { get; set; }
        public string Days_10_30 { get; set; }
        public string Days_31_60 { get; set; }
        public string Days_61_90 { get; set; }
        public string Days_above90 { get; set; }
        public string Credits { get; set; }
        public string DisputedAmount { get; set; }
    }
}
