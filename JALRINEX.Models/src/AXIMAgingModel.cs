/*
 * Flat row shape for one invoice line of an aging listing, carrying client, customer, contact and
 * check-payment details together. Every date here is kept as a string, so this class does no
 * parsing or format checking of dates.
 */
namespace JALRINEX.Models
{
    public class AXIMAgingModel
    {
        public string CreationDate { get; set; }
        public string ClientNumber { get; set; }
        public string ClientName { get; set; }
        public string AccountExecutive { get; set; }
        public string LoanType { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string TelephoneNumber { get; set; }
        public string TelephoneNumber1 { get; set; }
        public string TelephoneNumber2 { get; set; }
        public string Contact1 { get; set; }
        public string EmailAddress1 { get; set; }
        public string Contact2 { get; set; }
        public string EmailAddress2 { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal NetAmount { get; set; }
        public string DueDate { get; set; }
        public string IneligibleCode { get; set; }
        public string AssignmentNumber { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string RecentCheckDate { get; set; }
        /// <summary>
        /// Nullable, unlike NetAmount, so a row with no recorded check can leave it unset instead
        /// of showing zero.
        /// </summary>
        public decimal? CheckAmount { get; set; }
        public string CheckNumber { get; set; }
    }
}
