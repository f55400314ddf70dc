/*
 * Shows one customer's on account cash entry for selection: the amount, date, check remittance
 * text, days on account and a linked document.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class OnAccountCashModel : BaseModel
    {
        /// <summary>
        /// The constructor creates an empty CashDocument so its members can be read without a null
        /// check; it is set apart from the DocumentId int.
        /// </summary>
        public OnAccountCashModel()
        {
            this.CashDocument = new DocumentModel();
        }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int Id { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Date")]
        public DateTimeOffset Date { get; set; }
        [DisplayName("On Account Cash")]
        public decimal OnAccountCash { get; set; }
        public int DocumentId { get; set; }
        [DisplayName("Check Remittance")]
        public string CheckRemittance { get; set; }
        [DisplayName("Days")]
        public int DaysOnAccount { get; set; }
        public DocumentModel CashDocument { get; set; }
    }
}
