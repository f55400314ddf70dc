/*
 * Int-keyed Transaction repository behind the transaction report, its export and PDF export, the
 * footer totals and the summary reports, each taking a filter model. It also saves a single
 * transaction or a batch, reverses a transaction and returns a string, and looks up the fee and
 * sub-type for a transaction type.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ITransactionReportRepository : IRepository<Transaction, int>
    {
        List<TransactionListModel> GetTransactionReportList(TransactionFilterModel reportFilter);

        List<TransactionExportModel> GetTransactionExportReportList(TransactionFilterModel reportFilter);

        List<TransactionPDFExportModel> GetTransactionPDFExportReportList(TransactionFilterModel reportFilter);

        ResultModel GetTransactionFeeandSubType(int typeId);

        /// <summary>
        /// keepcontext defaults to false, so a plain Save(tr) call takes the false path.
        /// </summary>
        int Save(Transaction tr, bool keepcontext = false);

        void Save(IEnumerable<Transaction> model);

        string ReverseTransaction(TransactionReversalModel data);

        TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel reportFilter);

        List<TransactionSummaryListModel> GetTransactionSummaryReport(TransactionSummarySearchModel reportFilter);

        ResultModel GetClientTransactionSummaryReport(ClientTransactionSummarySearchModel reportFilter);
    }
}
