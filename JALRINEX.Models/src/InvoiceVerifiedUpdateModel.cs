using System.Collections.Generic;

namespace JALRINEX.Models.BatchProcessing
{
    /// <summary>
    /// One verified-invoice file run: the invoice rows read from the file and the batch process
    /// record that logs the run.
    /// </summary>
    public class InvoiceVerifiedUpdateModel
    {
        public List<Models.VerifiedInvoiceUpdate> LstVerifiedInvoiceUpdate { get; set; }
        public BatchProcessModel batchProcess { get; set; }
    }
}
