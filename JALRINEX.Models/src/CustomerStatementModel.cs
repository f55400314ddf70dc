/*
 * Groups the data for a customer statement: the customer's contact and address fields, a breakdown
 * of receivables by age, and the invoice lines. It also defines a customer name paired with a list
 * of contact names and e-mail addresses.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CustomerStatementModel
    {
        /// <summary>
        /// Starts with an empty invoice list, so callers can add lines without a null check;
        /// assigning null later removes that guarantee.
        /// </summary>
        public CustomerStatementModel()
        {
            CustomerStatementInvoice = new List<CustomerStatementInvoiceModel>();
        }

        public int Id { get; set; }
        [DisplayName("Customer Name")]
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        /// <summary>
        /// StatementDate is a string, so it holds text rather than a date value, and nothing here
        /// parses or checks it.
        /// </summary>
        public string StatementDate { get; set; }
        public string CustomerNumber { get; set; }
        public decimal? CurrentAR { get; set; }
        public decimal? Days_1_30 { get; set; }
        public decimal? Days_31_60 { get; set; }
        public decimal? Days_61_90 { get; set; }
        public decimal? Days_91 { get; set; }
        public decimal? TotalAR { get; set; }

        public List<CustomerStatementInvoiceModel> CustomerStatementInvoice { get; set; }

    }

    public class CustomerStatementsContactsModel {
        /// <summary>
        /// Starts with an empty contact list, in the same way as the statement's invoice list.
        /// </summary>
        public CustomerStatementsContactsModel()
        {
            ContactsList = new List<CustomerContactsEmailModel>();
        }

        public string CustomerName { get; set; }
        public List<CustomerContactsEmailModel> ContactsList { get; set; }

    }

    public class CustomerContactsEmailModel
    {
        public string ContactName { get; set; }
        public string Email { get; set; }
    }
}
