/*
 * Filter input for a customer aging report: customer, surcharge account, invoice, PO, past-due,
 * as-of date and recourse criteria, plus a flag for loading lookups.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CustomerAgingModel
    {
        public CustomerAgingModel()
        {
            // Both ids start at -1 instead of the int default 0, so code reading them must treat
            // -1 as a case of its own.
            this.SurchargeCustomerId = -1;
            this.RecourseId = -1;
         }

        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }

        [DisplayName("Surcharge Accts.")]
        public int SurchargeCustomerId { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        [DisplayName("Past Due")]
        public string PastDue { get; set; }

        [DisplayName("As Of Date")]
        public DateTimeOffset? AsofDate { get; set; }
        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }
        public bool GetLookUps { get; set; }

        public string ReportType { get; set; }
    }
}
