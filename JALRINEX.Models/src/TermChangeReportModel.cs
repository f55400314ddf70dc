/*
 * Holds the filters for a term-change report: client, customer, account executive, an optional
 * start and end date, and a report type string.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class TermChangeReportModel
    {
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        /// <summary>
        /// Labelled Customer Name, but it holds the customer id as a string, unlike the int
        /// ClientId.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }
        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }
        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }
        public string reportType { get; set; }

    }
}
