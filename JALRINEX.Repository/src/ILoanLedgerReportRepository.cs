/*
 * Declares one loan ledger query over Transaction records, filtered by a LoanLedgerReportModel and
 * returned as a List.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ILoanLedgerReportRepository : IRepository<Transaction, int>
    {
        List<LoanLedgerReportListModel> GetLoanLedgerReportList(LoanLedgerReportModel reportFilter);
    }
}
