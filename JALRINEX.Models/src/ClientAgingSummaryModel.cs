/*
 * One client's receivables totals, split into aging buckets that each carry a display label. Every
 * amount is nullable, so a bucket with no data stays null instead of zero.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientAgingSummaryModel
    {
        public ClientAgingSummaryModel()
        {
           
        }

        public int ClientId { get; set; }

        [DisplayName("Total Receivables")]
        public decimal? TotalReceivables { get; set; }

        [DisplayName("Discounts")]
        public decimal? Discounts { get; set; }

        [DisplayName("Net Receivables")]
        public decimal? NetReceivables { get; set; }

        /// <summary>
        /// Named with a trailing underscore, while its display label stays Current.
        /// </summary>
        [DisplayName("Current")]
        public decimal? Current_ { get; set; }

        [DisplayName("1-30")]
        public decimal? Days_1_30 { get; set; }

        [DisplayName("31-60")]
        public decimal? Days_31_60 { get; set; }

        [DisplayName("61-90")]
        public decimal? Days_61_90 { get; set; }

        [DisplayName("91-120")]
        public decimal? Days_91_120 { get; set; }

        [DisplayName("120+")]
        public decimal? Days_Above120 { get; set; }
    }
}
