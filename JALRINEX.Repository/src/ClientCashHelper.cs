/*
 * Declares ClientCashHelper with no members, and InvoiceWithShortPay, an IClientCashTransaction
 * whose AddTransaction takes one transaction and a transaction list.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Transactions;
using Transaction = JALRINEX.Models.Transaction;

namespace JALRINEX.Repository
{
    class ClientCashHelper
    {
    }
    class InvoiceWithShortPay : IClientCashTransaction
    {
        public void AddTransaction(Transaction transaction, List<Transaction> transactionList)
        {
        }
    }
}
