/*
 * Holds one order history row for the order grids, with a DisplayName on each shown column.
 * Several displayed texts come with a key that has no DisplayName: client, customer, terms, code
 * and status. Both date columns are nullable, so a missing date stays null rather than becoming a
 * default date.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// One order row of the order history procedure (JALRINEX_SP_GetOrderHistory); the archive and
    /// pending lists are projected from the same rows.
    /// </summary>
    public class OrderHistoryListModel : SearchDetail
    {
        /// <summary>
        /// The order's key; it has no DisplayName.
        /// </summary>
        public int Id { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? OrderDate { get; set; }

        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        /// <summary>
        /// Key of the client whose number ClientNo shows.
        /// </summary>
        public int ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }
        /// <summary>
        /// Key of the customer whose number CustomerNo shows.
        /// </summary>
        public int CustomerId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("City")]
        public string City { get; set; }

        [DisplayName("State")]
        public string State { get; set; }

        [DisplayName("Country")]
        public string Country { get; set; }

        [DisplayName("JALRINEX DecisionNo")]
        public string JALRINEXDecisionNo { get; set; }

        [DisplayName("Client Log No.")]
        public string ClientLogNo { get; set; }

        [DisplayName("PO Number")]
        public string PONumber { get; set; }

        [DisplayName("Ship Date")]
        public DateTimeOffset? ShipDate { get; set; }

        [DisplayName("Cancel Date")]
        public DateTimeOffset? CancelDate { get; set; }

        /// <summary>
        /// Key of the terms whose name TermsName shows.
        /// </summary>
        public int TermsId { get; set; }

        [DisplayName("Terms")]
        public string TermsName { get; set; }

        [DisplayName("Requested Amount")]
        public decimal RequestedAmount { get; set; }

        [DisplayName("Code")]
        public string Code { get; set; }
        /// <summary>
        /// Key of the code that Code shows.
        /// </summary>
        public int CodeId { get; set; }

        /// <summary>
        /// Key of the decision whose name StatusName shows.
        /// </summary>
        public int StatusId { get; set; }

        /// <summary>
        /// Shown under the "Decision" heading, though the property is named StatusName.
        /// </summary>
        [DisplayName("Decision")]
        public string StatusName { get; set; }

        /// <summary>
        /// Null when the row does not record whether the order came from the client.
        /// </summary>
        public bool? IsClient { get; set; }
    }
}
