/*
 * One order row with its client, customer, PO number, dates, terms and amount. Both TermId and
 * TermName carry the label Terms, with the id for input and the name for display. The ship and
 * cancel dates and the amount are nullable, while the int ids read 0 when unset.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class OrderDetailListModel : BaseModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
        public int OrdSentToIXRERIA { get; set; }
        public int ReasonCode { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Refactor No.")]
        public string RefactorCustomerNo { get; set; }
        [DisplayName("PO No.")]
        public string PONumber { get; set; }
        [DisplayName("Ship Date")]
        public DateTimeOffset? ShipDate { get; set; }
        [DisplayName("Cancel Date")]
        public DateTimeOffset? CancelDate { get; set; }
        [DisplayName("Terms")]
        public int TermId { get; set; }
        [DisplayName("Terms")]
        public string TermName { get; set; }
        [DisplayName("Client Log No")]
        public string ClientLogNo { get; set; }
        [DisplayName("Order Amount")]
        public decimal? OrderAmount { get; set; }
    }
}
