/*
 * Display and filter shapes for charge back listings. ChargeBackListModel holds one row with both
 * ids and names for client, customer, type and account executive. ChargeBackSearchModel carries
 * the filter, along with single-entry fields such as invoice, notes and entered-by. The search
 * constructor presets a month-to-date range.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ChargeBackListModel
    {
        public int ClientId { get; set; }
        public int CustomerId { get; set; }

        [DisplayName("Charge Back Date")]
        public DateTimeOffset? ChargeBackDate { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice Number")]
        public string InvoiceNo { get; set; }

        public decimal? InvoiceAmount { get; set; }

        [DisplayName("Charge Back Amount")]
        public decimal? ChargeBackAmount { get; set; }
        public string Type { get; set; }
        public int TypeId { get; set; }
        public string Notes { get; set; }

        [DisplayName("View Notes")]
        public string NotesString { get; set; }
        public string AccountExecutive { get; set; }
        public int AccountExecutiveId { get; set; }
    }

    public class ChargeBackSearchModel
    {
        public ChargeBackSearchModel()
        {
            // StartDate becomes midnight on the first of the current month and EndDate the current
            // moment, so a fresh filter spans month-to-date. Both are local-clock DateTimes
            // converted implicitly to DateTimeOffset.
            DateTime thisday = DateTime.Now;
            StartDate = new DateTime(thisday.Year, thisday.Month, 1);
            EndDate = DateTime.Now;
        }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        /// <summary>
        /// A string here, while ClientId is an int and ChargeBackListModel keeps CustomerId as an
        /// int.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }

        public int Type { get; set; }

        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        public string reportType { get; set; }
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceAmount { get; set; }

        [DisplayName("Date")]
        public DateTimeOffset? ChargeBackDate { get; set; }
        public string Notes { get; set; }

        [DisplayName("Entered By")]
        public string AccExecutive { get; set; }
    }
}
