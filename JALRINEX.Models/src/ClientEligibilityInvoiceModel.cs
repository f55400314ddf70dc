/*
 * Holds the invoice and customer chosen on an eligibility form. Both ids use Range from 1, so an
 * unset 0 fails validation with its message.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientEligibilityInvoiceModel
    {

        [Range(1, int.MaxValue, ErrorMessage = "Please provide Invoice Id for a record")]
        [DisplayName("Invoice No (CM-15)")]
        public int InvoiceId { get; set; }

        [DisplayName("Customer Name (CM-10)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please provide Customer  Name (CM-10) for a record")]
        public int CustomerId { get; set; }

        /// <summary>
        /// No rule applies here, so 0 is accepted.
        /// </summary>
        public int OldInEligibleId { get; set; }

    }
}
