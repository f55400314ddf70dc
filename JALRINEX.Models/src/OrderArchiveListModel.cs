/*
 * Holds one row of the order archive grid, with client, customer, order, amount, code and decision
 * fields, and inherits SearchDetail from the grid server namespace. Each instance also carries an
 * OrderArchiveModel for search criteria and a MenuAccessLiteModel, both created in the
 * constructor.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OrderArchiveListModel : SearchDetail
    {
        /// <summary>
        /// Creating both nested models here keeps them non-null. Their private setters mean code
        /// outside this class cannot replace them, only change their contents.
        /// </summary>
        public OrderArchiveListModel()

        {
            OrderArchiveSearch = new OrderArchiveModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public int Id { get; set; }

        /// <summary>
        /// The empty label leaves the select column header blank.
        /// </summary>
        [DisplayName("")]
        public bool IsSelect { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? OrderDate { get; set; }

        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        public int ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer No ")]
        public string CustomerNo { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Customer Name ")]
        public string CustomerName { get; set; }

        [DisplayName("City ")]
        public string City { get; set; }

        [DisplayName("State")]
        public string State { get; set; }

        [DisplayName("Country ")]
        public string Country { get; set; }

        [DisplayName("JALRINEX DecisionNo ")]
        public string JALRINEXDecisionNo { get; set; }

        [DisplayName("Client Log No.")]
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

        [DisplayName("Terms")]
        public string TermsName { get; set; }

        /// <summary>
        /// Plain decimals, so an unset amount reads as 0 rather than empty.
        /// </summary>
        [DisplayName("Requested Amount")]
        public decimal RequestedAmount { get; set; }

        [DisplayName("Approved Amount")]
        public decimal ApprovedAmount { get; set; }

        /// <summary>
        /// Code and CodeId, and StatusName and StatusId, are text-and-id pairs. The trailing space
        /// in labels such as "Code " and "Decision " keeps each pair's labels distinct strings
        /// while they render nearly alike.
        /// </summary>
        [DisplayName("Code")]
        public string Code { get; set; }

        [DisplayName("Code ")]
        public int CodeId { get; set; }

        [DisplayName("Decision")]
        public int StatusId { get; set; }

        [DisplayName("Decision ")]
        public string StatusName { get; set; }

        public OrderArchiveModel OrderArchiveSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
    }
}
