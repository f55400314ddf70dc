/*
 * Serves participant interest statements: a sub-loan lookup for a participant and client, the
 * statement model itself, and an export. The export reads the statement once and copies its
 * summary fields into a single header-and-footer row. It pairs that row with the statement's
 * detail list as two separately named report data sets.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class ParticipantList : IParticipantList
    {
        public IParticipantListRepository Repository { get; set; }
        public ParticipantList(IParticipantListRepository repository)
        {
            this.Repository = repository;
        }

        public ResultModel GetSubLoanForParticipant(int ParticipantId, int ClientId)
        {
            var result = new ResultModel();
            // The sub-loan list is wrapped in a ResultModel under the key SubLoanList. The
            // repository takes the participant id before the client id.
            result.Lookups.Add("SubLoanList", Repository.GetSubLoanforParticipant(ParticipantId, ClientId));
            return result;
        }

        public ParticipantInterestStatementModel GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel interestsearch)
        {
            return Repository.GetParticipantInterestStatementList(interestsearch);
        }

        public ReportExportModel ExportParticipantInterestStatementReport(ParticipantInterestStatementSearchModel interestsearch)
        {
            // One repository call supplies both the detail rows and every header value below, so
            // the header totals and the rows come from the same read.
            ParticipantInterestStatementModel model= Repository.GetParticipantInterestStatementList(interestsearch);

            List<ParticipantInterestStatementHeaderFooterModel> list = new List<ParticipantInterestStatementHeaderFooterModel>();
            // Header fields are copied from the fetched model, except StatementDate, which is
            // taken from the search model.
            ParticipantInterestStatementHeaderFooterModel statementHeaderFooter = new ParticipantInterestStatementHeaderFooterModel();
            statementHeaderFooter.ParticipantName = model.ParticipantName;
            statementHeaderFooter.StatementDate = interestsearch.StatementDate;
            statementHeaderFooter.ClientName = model.ClientName;
            statementHeaderFooter.ParticipantNo = model.ParticipantNo;
            statementHeaderFooter.Address = model.Address;
            statementHeaderFooter.City = model.City;
            statementHeaderFooter.State = model.State;
            statementHeaderFooter.Zip = model.Zip;
            statementHeaderFooter.LoanTypeName = model.LoanTypeName;
            statementHeaderFooter.InterestRate = model.InterestRate;
            statementHeaderFooter.MinimumInterest = model.MinimumInterest;
            statementHeaderFooter.CollectedFundsRate = model.CollectedFundsRate;
            statementHeaderFooter.ClearanceDays = model.ClearanceDays;
            statementHeaderFooter.AdvancesTotal = model.AdvancesTotal;
            statementHeaderFooter.AdjustmentsTotal = model.AdjustmentsTotal;
            statementHeaderFooter.CollectionsTotal = model.CollectionsTotal;
            statementHeaderFooter.InterestAmountTotal = model.InterestAmountTotal;
            statementHeaderFooter.InterestFee = model.InterestFee;
            statementHeaderFooter.MinimumInterestFee = model.MinimumInterestRate;
            statementHeaderFooter.CollectedFundsInterest = model.CollectedFundsInterest;
            statementHeaderFooter.TotalInterestCharged = model.TotalInterestCharged;
            
            // The header data set holds exactly this one row.
            list.Add(statementHeaderFooter);


            // Each entry pairs a data set name with its rows. This export therefore fills
            // ReportDataCollection rather than the single ReportData and DataSetName used by the
            // other exports.
            List<ReportDataCollectionModel> reportDataCollectionList = new List<ReportDataCollectionModel>();


            ReportDataCollectionModel reportDataCollection = new ReportDataCollectionModel();
            reportDataCollection.DataSetName = "dtParticipantStatements";
            reportDataCollection.ReportData = model.ParticipantInterestStatementList;
            reportDataCollectionList.Add(reportDataCollection);

            ReportDataCollectionModel reportDataCollection1 = new ReportDataCollectionModel();
            reportDataCollection1.DataSetName = "dtHeaderFooterDetails";
            reportDataCollection1.ReportData = list;
            reportDataCollectionList.Add(reportDataCollection1);

            // ReportType is passed on as given, with no default. The page is 8.5in by 11in, and
            // only the top and bottom margins are set.
            return new ReportExportModel()
            {
                FileName = "ParticipantInterestStatement",
                ReportType = interestsearch.ReportType,
                ReportDataCollection = reportDataCollectionList,
                ReportName = "rptParticipantInterestStatement.rdlc",
                DeviceInfo = "<DeviceInfo>" + "  <OutputFormat></OutputFormat>" +
                    "  <PageWidth>8.5in</PageWidth>" +
                        "  <PageHeight>11in</PageHeight>" +
                        "  <MarginTop>0.5in</MarginTop>" +
                        "  <MarginBottom>0.5in</MarginBottom>" +
                        "</DeviceInfo>"
            };

        }
    }
}
