/*
 * Groups credit orders and customers: one current order and customer plus a list of each. The
 * constructor creates all four, so callers can bind fields or add to the lists without null
 * checks.
 */
using System;
using System.Collections.Generic;
namespace JALRINEX.Models
{
    public class CreditOrderModel
    {
        public CreditOrderModel()
        {
            CreditOrder = new CreditOrderRecordModel();
            CreditCustomer = new CustomerRecordModel();
            OrderList = new List<CreditOrderRecordModel>();
            CustomerList = new List<CustomerRecordModel>();
        }
        public List<CreditOrderRecordModel> OrderList { get; set; }
        public List<CustomerRecordModel> CustomerList { get; set; }
        public CreditOrderRecordModel CreditOrder { get; set; }
        public CustomerRecordModel CreditCustomer { get; set; }

    }

    /// <summary>
    /// One credit order linked to a customer through CustomerId; OrderAmount is nullable, so an
    /// absent amount stays distinct from zero.
    /// </summary>
    public class CreditOrderRecordModel
    {
        public int Id { get; set; }
        public int? RefactorCustomerType { get; set; }
        public int CustomerId { get; set; }
        public string ClientNo { get; set; }
        public string customerNo { get; set; }
        public string OrderNo { get; set; }
        public decimal? OrderAmount { get; set; }
        public DateTimeOffset? StartingShipDate { get; set; }
        /// <summary>
        /// StartingShipDate, TermDays and EndingShipDate are each set on their own; nothing here
        /// derives one from the others.
        /// </summary>
        public int TermDays { get; set; }
        public DateTimeOffset? EndingShipDate { get; set; }
        public string CancellationCode { get; set; }
    }
}
