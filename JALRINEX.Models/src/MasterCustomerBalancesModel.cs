/*
 * Holds a client's balance for one customer, split into aging buckets, together with the credit
 * line and line type. It also holds the invoices behind that balance. The constructor sets the
 * invoice collection to an empty HashSet, so a new instance enumerates as empty rather than null.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class MasterCustomerBalancesModel
    {

        public MasterCustomerBalancesModel()
        {
            BalanceScreenInvoice = new HashSet<BalanceScreenInvoiceViewModel>();
        }

        public bool IsSelect { get; set; }
        /// <summary>
        /// Nullable link ids, so a row can carry a balance without an insurance or customer-client
        /// record.
        /// </summary>
        public int? CustomerClientCreditInsuranceId { get; set; }
        public int CustomerId { get; set; }
        public int ClientId { get; set; }
        public int? CustomerClientId { get; set; }
        [DisplayName("Client (EB-1)")]
        public string ClientName { get; set; }
        /// <summary>
        /// Stored as given; nothing here derives Total from the aging buckets below.
        /// </summary>
        [DisplayName("Total (EB-2)")]
        public decimal Total { get; set; }
        [DisplayName("Current (EB-3)")]
        public decimal CurrentAmount { get; set; }
        /// <summary>
        /// Aging buckets by day range, from current through 121+ days, as the display labels show.
        /// </summary>
        [DisplayName("(1-30) (EB-4)")]
        public decimal FirstThirty { get; set; }
        [DisplayName("(31-60) (EB-5)")]
        public decimal ThirtyOneToSixty { get; set; }
        [DisplayName("(61-90) (EB-6)")]
        public decimal SixtyOneToNinty { get; set; }
        [DisplayName("(91-120) (EB-7)")]
        public decimal NintyOneToOneTwenty { get; set; }
        [DisplayName("121+ (EB-8)")]
        public decimal OneTwentyOnePlus { get; set; }
        [DisplayName("Credit Line (EB-10)")]
        public decimal CreditLine { get; set; }
        /// <summary>
        /// Text and id forms of the line type, both labelled "Line Type (EB-11)".
        /// </summary>
        [DisplayName("Line Type (EB-11)")]
        public string LineType { get; set; }
        [DisplayName("Line Type (EB-11)")]
        public int? LineTypeId { get; set; }
        [DisplayName("ModifiedBy")]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Exposed as IEnumerable, so callers can replace the HashSet with any sequence.
        /// </summary>
        public IEnumerable<BalanceScreenInvoiceViewModel> BalanceScreenInvoice { get; set; }
    }
}
