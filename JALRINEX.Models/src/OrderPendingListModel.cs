/*
 * Holds one row of the pending order grid, with client, customer, order, amount, code and decision
 * fields, and inherits SearchDetail. Unlike the archive row, it allows a missing decision through
 * a nullable StatusId and adds a nullable IsClient flag, a NewCodeId and a CreatedBy id. It also
 * leaves ApprovedAmount without a label.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OrderPendingListModel : SearchDetail
    {

        /// <summary>
        /// Builds the OrderPendingModel search criteria and the MenuAccessLiteModel so neither
        /// starts null; with private setters, only this class can swap them.
        /// </summary>
        public OrderPendingListModel()

        {
            OrderPendingSearch = new OrderPendingModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public int Id { get; set; }

        [DisplayName("")]
        public bool IsSelect { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? OrderDate { get; set; }

        public int ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("City")]
        public string City { get; set; }

        [DisplayName("State ")]
        public string State { get; set; }

        [DisplayName("Country")]
        public string Country { get; set; }

        [DisplayName("JALRINEX Decision No")]
        public string JALRINEXDecisionNo { get; set; }

        [DisplayName("Client Log No")]
        public string ClientLogNo { get; set; }

        [DisplayName("PO Number")]
        public string PONumber { get; set; }

        [DisplayName("Ship Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? ShipDate { get; set; }

        [DisplayName("Cancel Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? CancelDate { get; set; }

        public int TermsId { get; set; }

        [DisplayName("Terms ")]
        public string TermsName { get; set; }

        [DisplayName("Req Amt")]
        public decimal RequestedAmount { get; set; }

        /// <summary>
        /// Code and CodeId share the same Code label, so a view showing both gets two identical
        /// headings; the Decision pair below does the same.
        /// </summary>
        [DisplayName("Code")]
        public string Code { get; set; }

        [DisplayName("Code")]
        public int CodeId { get; set; }

        /// <summary>
        /// Nullable, so a row can hold no decision id at all, where the archive row would read 0.
        /// </summary>
        [DisplayName("Decision")]
        public int? StatusId { get; set; }
        [DisplayName("Decision")]
        public string StatusName { get; set; }
        public bool? IsClient { get; set; }
        public decimal ApprovedAmount { get; set; }
        public OrderPendingModel OrderPendingSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
        /// <summary>
        /// NewCodeId and CreatedBy carry no display name, so they render under their property names
        /// if shown.
        /// </summary>
        public int NewCodeId { get; set; }
        public int CreatedBy { get; set; }
    }
}
