/*
 * Handles on-account and non-factored cash: approval and unapplied-cash lists, approving and
 * deleting non-factored cash, and an unapplied-cash report export. The constructor attaches three
 * helper repositories to the main repository before any call. Every method then works through that
 * one repository. The export uses the filtered list both as the report rows and to find the
 * customer name shown as a report parameter.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ClientOnAccountCashBusiness : BaseModel, IClientOnAccountCash
    {

        public IClientOnAccountCashRepository Repository { get; set; }
        

        /// <summary>
        /// The main repository must be non-null, because the next lines set its
        /// TransactionRepository, ClientCashRepository and ClientEstimatedFeeRepository properties.
        /// After that, the repository holds all three for its own work.
        /// </summary>
        public ClientOnAccountCashBusiness(IClientOnAccountCashRepository repository, ITransactionReportRepository transactionRepository, IClientCashRepository clientCashRepository, IClientEstimatedFeeRepository clientEstimatedFeeRepository)
        {
            Repository = repository;
            Repository.TransactionRepository = transactionRepository;
            Repository.ClientCashRepository = clientCashRepository;
            Repository.ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
        }

        public ClientOnAccountCashApproveLiteModel GetOnAccountCashApprovalList()
        {
            return Repository.GetOnAccountCashApprovalList();
        }

        public IEnumerable<OnAccountCashApprovalModel> GetFilteredUnappliedCashList(UnappliedCashReportModel unapplieCash)
        {
            return Repository.GetFilteredUnappliedCashList(unapplieCash);
        }

        public ReportExportModel ExportUnappliedCash(UnappliedCashReportModel unapplieCash)
        {
            var reportData = Repository.GetFilteredUnappliedCashList(unapplieCash);

            List<ReportParametersModel> objcol = new List<ReportParametersModel>();
            // CustomerId 0 means all customers. Otherwise the name comes from the first returned
            // row whose customerId matches. For example, CustomerId 42 with rows for customers 42
            // and 7 yields customer 42's name. If no row matches, FirstOrDefault makes the
            // parameter value null.
            var customerName = (unapplieCash.CustomerId == 0) ? "All Customers" : reportData.Where(f => f.customerId == unapplieCash.CustomerId).Select(f => f.CustomerName).FirstOrDefault();
            objcol.Add(new ReportParametersModel() { ParamaterName = "CustomerName", Value = customerName });

            // The type defaults to PDF when ReportType is null. The page is 15in by 8.5in, with
            // 0.5in top and bottom margins and 1in side margins.
            return new ReportExportModel()
            {
                FileName = "UnAppliedCash",
                ReportType = unapplieCash.ReportType == null ? "PDF" : unapplieCash.ReportType,
                DataSetName = "dsUnappliedCash",
                ReportData = reportData,
                ReportParametersCollection = objcol,
                ReportName = "rptUnappliedCash.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                             "  <OutputFormat></OutputFormat>" +
                             "  <PageWidth>15in</PageWidth>" +
                             "  <PageHeight>8.5in</PageHeight>" +
                             "  <MarginTop>0.5in</MarginTop>" +
                             "  <MarginLeft>1in</MarginLeft>" +
                             "  <MarginRight>1in</MarginRight>" +
                             "  <MarginBottom>0.5in</MarginBottom>" +
                             "</DeviceInfo>"
            };
        }

        public ResponseModel ApproveNonFactoredCash(ApprovalModel approvalModel)
        {
            return Repository.ApproveNonFactoredCash(approvalModel);
        }

        public ResponseModel DeleteNonFactoredCash(ApprovalModel approvalModel)
        {
            // The repository call's result is not read. The fixed success response below is
            // returned whenever the call finishes without throwing.
            Repository.DeleteNonFactoredCash(approvalModel);

            return new ResponseModel() { Id = 1, Message = "Non Factored Cash Deleted Successfully", Status = 1 };
        }

        public IEnumerable<OnAccountCashApprovalModel> GetOnAccountCashList(OnAccountCashLiteModel model)
        {
            return Repository.GetOnAccountCashList(model);
        }
    }
}
