/*
 * Identifies an invoice number within a customer and client.
 */
namespace JALRINEX.Models
{
    public class InvoiceNoLookUp
    {
        public string InvoiceNo { get; set; }
        public int CustomerId { get; set; }
        public int ClientId { get; set; }
    }
}
