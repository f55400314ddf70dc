/*
 * Customer aging row by invoice date: one customer's amounts in buckets from 1-30 through 121+
 * days plus a total, each captioned by DisplayName.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CustomerAgingByInvoiceDateModel
    {
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Customer Number")]
        public string CustomerNo { get; set; }
        /// <summary>
        /// The buckets are nullable, so an empty bucket can be null rather than 0. Any sum over
        /// them must allow for that.
        /// </summary>
        [DisplayName("1-30")]
        public decimal? Days_1_30 { get; set; }
        [DisplayName("31-60")]
        public decimal? Days_31_60 { get; set; }
        [DisplayName("61-90")]
        public decimal? Days_61_90 { get; set; }
        [DisplayName("91-120")]
        public decimal? Days_91_120 { get; set; }
        [DisplayName("121+")]
        public decimal? Days_above120 { get; set; }
        [DisplayName("Total")]
        public decimal? Total { get; set; }
    }
}
