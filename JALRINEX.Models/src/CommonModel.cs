/*
 * Holds three charge-back approval models: a full row for the approval grid, a slim row of
 * selected ids, and the request used to approve selected invoices. The grid row pairs display text
 * with the maintenance, workflow rule and invoice ids needed to act on it. The approve request
 * adds the user, the invoice sum and two nullable workflow rule ids.
 */
namespace JALRINEX.Models
{
    using System;

    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public class ChargeBackApprovalOverallListModel
    {
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public int Id { get; set; }

        public int MaintenanceId { get; set; }

        public int WorkFlowRuleId { get; set; }

        public int InvoiceId { get; set; }

        /// <summary>
        /// ChargeBackType is the display text and ChargeBackTypeId is its id; both arrive together
        /// in one row.
        /// </summary>
        [DisplayName("Type")]
        public string ChargeBackType { get; set; }

        public int ChargeBackTypeId { get; set; }

        [DisplayName("Reason For Charge Back")]
        public string ChargeBackCode { get; set; }

        [DisplayName("Notes")]
        public string ChargeBackNotes { get; set; }

        /// <summary>
        /// Notestring shares the Notes label with ChargeBackNotes above.
        /// </summary>
        [DisplayName("Notes")]
        public string Notestring { get; set; }

        /// <summary>
        /// With ApplyFormatInEditMode set, the MM/dd/yyyy pattern also applies to edit fields.
        /// Display and input therefore show only month, day and four-digit year, without time or
        /// offset.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        [DisplayName("Date Requested")]
        public DateTimeOffset DateRequested { get; set; }

        /// <summary>
        /// Nullable, so a row can show no amount instead of 0.
        /// </summary>
        [DisplayName("Amount")]
        public decimal? InvoiceAmountTotal { get; set; }

        [DisplayName("Customer No ")]
        public string CustomerNo { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
    }

    public class ChargeBackApprovalSelectedListModel
    {
        public int Id { get; set; }

        public int InvoiceId { get; set; }

        public int CurrentWorkFlowRuleId { get; set; }
    }

    public class ChargeBackApproveModel
    {
        /// <summary>
        /// Written with its full namespace because the file imports only System and the
        /// ComponentModel namespaces. It holds the ids of the selected charge-back invoices.
        /// </summary>
        public System.Collections.Generic.List<int> selectedChargeBackInvoices { get; set; }
        public int UserId { get; set; }
        public int ChargeBackId { get; set; }
        public decimal InvoiceSum { get; set; }
        /// <summary>
        /// Nullable&lt;int&gt; is the same type as int?, so both workflow rule ids may be left
        /// null.
        /// </summary>
        public Nullable<int> CurrentWorkFlowRuleId { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }

    }
}
