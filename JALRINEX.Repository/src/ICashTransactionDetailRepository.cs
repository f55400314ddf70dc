/*
 * Declares one query that maps a CashTransactionSearchModel to a sequence of
 * CashTransactionListModel summary rows.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface ICashTransactionDetailRepository
    {

        IEnumerable<CashTransactionListModel> getCashTransactionSummary(CashTransactionSearchModel CashTransactionSearch);
    }
}
