/*
 * Supplies the loan ledger report: the ledger rows for a filter, optional lookup lists for the
 * screen's filters, and an export list. The rows always come from the repository. The lookups come
 * from the client, sub-loan and loan type services and are loaded only when the filter asks for
 * them.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class LoanLedgerReport:BaseBusiness, ILoanLedgerReport
    {
        public ILoanLedgerReportRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public ISubLoanSetup SubLoanSetup { get; set; }
        public ILoanType LoanType { get; set; }

        public LoanLedgerReport(ILoanLedgerReportRepository repository, IClientDetail clientDetail, ISubLoanSetup subLoanSetup, ILoanType loanType)
        {
            this.Repository = repository;
            this.ClientDetail = clientDetail;
            this.SubLoanSetup = subLoanSetup;
            this.LoanType = loanType;
        }

        public ResultModel GetLoanLedgerReport(LoanLedgerReportModel reportFilter)
        {
            ResultModel results = new ResultModel()
            {
                Data = GetLoanLedgerReportList(reportFilter)
            };
            // Lookups are added only when GetLookUps is set. The LoanType entry is null unless a
            // client id above zero is given, in which case it holds only that client's sub-loans.
            if (reportFilter.GetLookUps)
            {
                results.Lookups.Add("ClientList", ClientDetail.GetClientforLookup());
                results.Lookups.Add("LoanType",reportFilter.ClientId>0 ? SubLoanSetup.GetSubLoanLookupbyClient(reportFilter.ClientId) : null);
                results.Lookups.Add("RecourseList", GetRecourseList());
                results.Lookups.Add("LoanTypeList", LoanType.GetLoanTypeListForLookupforAll());
        }
            return results;
        }

        /// <summary>
        /// Each Recourse member becomes one item with its description as text and its integer value
        /// as a string.
        /// </summary>
        public IEnumerable<BaseLookup> GetRecourseList()
        {
            IEnumerable<BaseLookup> Recourse = Enum.GetValues(typeof(GlobalEnums.Recourse)).Cast<GlobalEnums.Recourse>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString(),
            });
            return Recourse;
        }
        public IEnumerable<LoanLedgerReportListModel> GetLoanLedgerReportList(LoanLedgerReportModel reportFilter)
        {
            return Repository.GetLoanLedgerReportList(reportFilter);
        }

        public IEnumerable<LoanLedgerReportListModel> ExportLoanLedgerReport(LoanLedgerReportModel reportFilter)
        {
            // Unlike GetLoanLedgerReportList, the export runs the query into a list before
            // returning, so the caller gets rows already read.
            return Repository.GetLoanLedgerReportList(reportFilter).ToList();
        }
    }
}
