/*
 * Serves the cash transaction screen with lookup lists from the client and account executive
 * services, a summary search, and an export package for a report. The summary and the export both
 * call the same repository search, so for one search model the screen and the report draw on the
 * same query.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using JALRINEX.Repository;
using System.Linq;

namespace JALRINEX.Business
{
    public class CashTransactionDetail : ICashTransactionDetail
    {
        #region Public Properties

        public IClientDetail ClientDetail { get; set; }
        public IAccountExecutive AccountExecutive { get; set; }
        public ICashTransactionDetailRepository Repository { get; set; }

        #endregion


        #region Constructors
        public CashTransactionDetail(IClientDetail clientDetail, IAccountExecutive accountExecutive,

         ICashTransactionDetailRepository repository)
        {

            ClientDetail = clientDetail;
            AccountExecutive = accountExecutive;
            Repository = repository;
        }
        #endregion

        #region Public Methods
        public ResultModel getCashTransactionDetailLookUps()
        {

            // The collection initializer calls Add on the Lookups dictionary that ResultModel
            // already holds and assigns no new dictionary, so ResultModel must create Lookups
            // itself.
            return new ResultModel()
            {
                Lookups = { 
                { "ClientNameList", ClientDetail.GetClientforLookup()},
                { "AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup()},
                }
            };

        }

        public ResultModel getCashTransactionSummary(CashTransactionSearchModel CashTransactionSearch)
        {
            ResultModel result = new ResultModel();
            // Datas is given a concrete Dictionary and cast back so entries can be added. The
            // repository result is cast to IEnumerable<object>, which relies on covariance over a
            // reference element type.
            result.Datas = new Dictionary<string, IEnumerable<object>>();

            ((Dictionary<string, IEnumerable<object>>)result.Datas).Add("CashTransactionSummary", (IEnumerable<object>)Repository.getCashTransactionSummary(CashTransactionSearch));
          
            return result;


        }

        /// <summary>
        /// Export Report
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public ReportExportModel ExportCashTransactionReport(CashTransactionSearchModel search)
        {
            try
            {
                List<CashTransactionListModel> CashTransactionSummary = new List<CashTransactionListModel>();
                CashTransactionSummary = Repository.getCashTransactionSummary(search).ToList();

                // This report takes no parameters, so the list stays empty.
                List<ReportParametersModel> ReportParameters = new List<ReportParametersModel>();
                
                
                // A null reportType falls back to Excel. IsClientApp == true picks the client
                // layout only when the flag is set to true. The device info fixes a 15 by 8 inch
                // page with 0.5 inch top and bottom margins and 1 inch side margins.
                return new ReportExportModel()
                {
                    FileName = "CashTransactionReport",
                    ReportType = search.reportType == null ? "Excel" : search.reportType,
                    ReportData = CashTransactionSummary,
                    DataSetName = "CashTransactionDataSet",
                    ReportName = search.IsClientApp == true ? "rptCashTransactionClient.rdlc" : "rptCashTransaction.rdlc",
                    ReportParametersCollection = ReportParameters,
                    DeviceInfo = "<DeviceInfo>" +
                  "  <OutputFormat></OutputFormat>" +
                  "  <PageWidth>15in</PageWidth>" +
                  "  <PageHeight>8in</PageHeight>" +
                  "  <MarginTop>0.5in</MarginTop>" +
                  "  <MarginLeft>1in</MarginLeft>" +
                  "  <MarginRight>1in</MarginRight>" +
                  "  <MarginBottom>0.5in</MarginBottom>" +
                  "</DeviceInfo>"
                };
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion
    }
}
