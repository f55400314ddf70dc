/*
 * One invoice verification update with client, customer and invoice details, sample and coding
 * dates, a global invoice code and notes. IsUpdated and ErrorMessage hold the outcome for the row,
 * OriginalFileName names its file, and the Created and Modified fields record who created or
 * changed it and when.
 */
using System;

namespace JALRINEX.Models
{
    public class VerifiedInvoiceUpdate : BaseEntity
    {
        public int Id { get; set; }
        public string ClientName { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTimeOffset? InvoiceDate { get; set; }
        public decimal? InvoiceTotal { get; set; }
        public DateTimeOffset? SampleDate { get; set; }
        public DateTimeOffset? DateCoded { get; set; }
        public int? GlobalInvoiceCodeNumber { get; set; }
        public string Description { get; set; }
        public string LatestNote { get; set; }
        public bool? IsUpdated { get; set; }
        public string ErrorMessage { get; set; }
        public int? CreatedBy { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTimeOffset? ModifiedOn { get; set; }
        public string OriginalFileName { get; set; }
    }
}
