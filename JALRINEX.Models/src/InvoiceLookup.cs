/*
 * Defines three small lookup and search shapes: an invoice value with its number, an invoice id,
 * and a pair of client and customer names.
 */
namespace JALRINEX.Models
{
    public class InvoiceLookup
    {
        public int value { get; set; }
        public string number { get; set; }
    }
    public class InvoiceSearchForCashModel
    {
        public int InvoiceId { get; set; }
    }
    public class InvoiceSearchModel
    {
        public string ClientName { get; set; }
        public string CustomerName { get; set; }
    }
}
