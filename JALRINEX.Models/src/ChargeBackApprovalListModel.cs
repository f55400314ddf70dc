/*
 * Holds one row of a charge-back approval grid. Each lookup id (type, code, invoice, client) is
 * paired with the text shown for it, alongside invoice figures, customer fields and the request
 * date.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ChargeBackApprovalListModel
    {

        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int Id { get; set; }
        public int ChargeBackTypeId { get; set; }

        [DisplayName("Type")]
        public string ChargeBackType { get; set; }
        public int ChargeBackCodeId { get; set; }

        [DisplayName("Reason For Charge Back")]
        public string ChargeBackCode { get; set; }

        [DisplayName("Notes")]
        public string ChargeBackNotes { get; set; }
        /// <summary>
        /// Shares the Notes label with ChargeBackNotes, so a view showing both gives two columns
        /// headed Notes.
        /// </summary>
        [DisplayName("Notes")]
        public string Notestring { get; set; }
        public int InvoiceId { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        /// <summary>
        /// The MM/dd/yyyy format also applies in edit mode, so editors show only the date part, and
        /// a null value renders empty.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }

        [DisplayName("Amount")]
        public decimal? InvoiceAmount { get; set; }
        public int MaintenanceId { get; set; }
        public int WorkFlowRuleId { get; set; }

        [DisplayName("Customer No ")]
        public string CustomerNo { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        public int ClientId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        /// <summary>
        /// Non-nullable, so a row built without a request date carries DateTimeOffset.MinValue
        /// rather than an empty cell.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        [DisplayName("Date Requested")]
        public DateTimeOffset DateRequested { get; set; }

    }
}
