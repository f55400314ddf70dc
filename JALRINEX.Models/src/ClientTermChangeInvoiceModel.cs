/*
 * Carries an invoice id and an optional new due date for a term change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class ClientTermChangeInvoiceModel
    {
        /// <summary>
        /// The Range rejects the int default of 0 and any negative id.
        /// </summary>
        [DisplayName("Invoice No (CM-15)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please provide Invoice Id for a record")]
        public int InvoiceId { get; set; }
        public DateTimeOffset? DueDate { get; set; }
    }
}
