/*
 * Declares loan ledger report queries that all take LoanLedgerReportModel; one returns a
 * ResultModel wrapper, and the others, the export included, return a LoanLedgerReportListModel
 * sequence.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Utilities;
using JALRINEX.Repository;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JALRINEX.Business
{
    public interface ILoanLedgerReport
    {

        ResultModel GetLoanLedgerReport(LoanLedgerReportModel reportFilter);

        /// <summary>
        /// Returns the bare list instead of the ResultModel wrapper of GetLoanLedgerReport.
        /// </summary>
        IEnumerable<LoanLedgerReportListModel> GetLoanLedgerReportList(LoanLedgerReportModel reportFilter);

        /// <summary>
        /// export loan ledger Report 
        /// </summary>
        /// <param name="reportFilter"></param>
        /// <returns></returns>
        IEnumerable<LoanLedgerReportListModel> ExportLoanLedgerReport(LoanLedgerReportModel reportFilter);
    }
}
