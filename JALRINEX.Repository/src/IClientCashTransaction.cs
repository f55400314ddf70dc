/*
 * Internal contract, since no access modifier is given, with one method that adds a Transaction
 * passed alongside a list of Transaction values.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    interface IClientCashTransaction
    {
        void AddTransaction(Transaction transaction, List<Transaction> transactionList);
    }
}
