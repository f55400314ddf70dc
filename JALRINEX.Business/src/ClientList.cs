/*
 * Serves client lists, client type lookups and client interest statement exports, mostly by
 * passing calls to the client list repository injected through the constructor. The ResultModel
 * overload runs one filtered query and splits its rows into two named groups by client type id.
 * GetClientType builds its lookup from the MasterClientType enum, not from the repository.
 * ExportClientInterestStatementReport reads one statement from the repository and reshapes it into
 * a ReportExportModel: a single header/footer row, the statement rows, the rdlc report name and a
 * page layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ClientList : IClientList
    {
        /// <summary>
        /// Set by the constructor and used by every data method here; the public setter lets it be
        /// replaced after construction.
        /// </summary>
        public IClientListRepository Repository { get; set; }
        public ClientList(IClientListRepository repository)
        {
            this.Repository = repository;

        }
        public IEnumerable<ClientListDataModel> GetClientList()
        {
            return this.Repository.GetClientList();
            
        }

        /// <summary>
        /// The repository is queried once and the result is filtered twice. Rows with any other
        /// clientTypeId go into neither group: for rows with type ids 2, 3, 3 and 5, "ClientList"
        /// gets one row, "SubloanList" gets two, and the row with 5 is dropped.
        /// </summary>
        public ResultModel GetClientList(int accountExecutive, int lType, int cType)
        {
            // Datas is created here because the Add calls below need a dictionary to exist.
            ResultModel r = new ResultModel()
            {
                Datas = new Dictionary<string, IEnumerable<Object>>()
            };
          var l= this.Repository.GetClientList(accountExecutive, lType, cType);
            // Where is deferred, so each entry is filtered only when the caller enumerates it.
            r.Datas.Add("ClientList", l.Where(x=>x.clientTypeId==2));
            r.Datas.Add("SubloanList", l.Where(x => x.clientTypeId == 3));
            return r;
        }

        public IEnumerable<ClientListModel> GetSubLoanList()
        {
            return this.Repository.GetSubLoanList();

        }

        /// <summary>
        /// Returns one lookup per MasterClientType member. The text comes from the member's
        /// Description attribute, or null when it has none, and the value is the member's numeric
        /// value as a string (a member equal to 2 gives "2").
        /// </summary>
        public IEnumerable<BaseLookup> GetClientType()
        {
           return Enum.GetValues(typeof(GlobalEnums.MasterClientType)).Cast<GlobalEnums.MasterClientType>().Select(x => new BaseLookup
            {
                text =  x.GetDescription(),
                value = Convert.ToInt32(x).ToString()
            });

          
        }
        /// <summary>
        /// Same repository query as the ResultModel overload, but every row is returned unsplit,
        /// whatever its clientTypeId.
        /// </summary>
        public IEnumerable<ClientListModel> GetClientFilteredList(int accountExecutive, int loanType, int clientType)
        {
            return this.Repository.GetClientList(accountExecutive, loanType, clientType);

        }

        public ClientInterestStatementModel  GetClientInterestStatementList(InterestStatementSearchModel interestsearch)
        {
             return this.Repository.GetClientInterestStatementList(interestsearch);
        }

        /// <summary>
        /// Copies the statement's summary fields into one header/footer object and pairs it with
        /// the statement line items. Both go out as named data collections alongside the report
        /// file name, output type and page settings.
        /// </summary>
        public ReportExportModel ExportClientInterestStatementReport(InterestStatementSearchModel interestsearch)
        {  
            var InterestStatementdetails = this.Repository.GetClientInterestStatementList(interestsearch);
            // This list only ever holds the one header object, so the header/footer data set has
            // exactly one row.
            var headerFooterDetails = new List<ClientInterestStatementHeaderFooterModel>();
            var header = new ClientInterestStatementHeaderFooterModel();
            header.StatementDate = InterestStatementdetails.StatementDate;
            header.ClientName = InterestStatementdetails.ClientName;
            header.ClientNo = InterestStatementdetails.ClientNo;
            header.Address = InterestStatementdetails.Address;
            header.City = InterestStatementdetails.City;
            header.State = InterestStatementdetails.State;
            header.Zip = InterestStatementdetails.Zip;
            header.LoanTypeName = InterestStatementdetails.LoanTypeName;
            header.InterestRate = InterestStatementdetails.InterestRate;
            header.MinimumInterest = InterestStatementdetails.MinimumInterest;
            header.CollectedFundsRate = InterestStatementdetails.CollectedFundsRate;
            header.ClearanceDays = InterestStatementdetails.ClearanceDays;
            header.AdvancesTotal = InterestStatementdetails.AdvancesTotal;
            header.AdjustmentsTotal = InterestStatementdetails.AdjustmentsTotal;
            header.CollectionsTotal = InterestStatementdetails.CollectionsTotal;
            header.InterestAmountTotal = InterestStatementdetails.InterestAmountTotal;
            header.InterestFee = InterestStatementdetails.InterestFee;
            header.MinimumInterestFee = InterestStatementdetails.MinimumInterestFee;
            header.CollectedFundsInterest = InterestStatementdetails.CollectedFundsInterest;
            header.TotalInterestCharged = InterestStatementdetails.TotalInterestCharged;
            headerFooterDetails.Add(header);
            var ClientStatement = new List<ReportDataCollectionModel>();
            var s = new ReportDataCollectionModel();
            // These data set names pair each list with a data set in the report definition named
            // below, so the two must be kept in step.
            s.DataSetName = "dtClientStatements";
            s.ReportData = InterestStatementdetails.InterestStatementList;
            ClientStatement.Add(s);
            var f = new ReportDataCollectionModel();
            f.DataSetName = "dtHeaderFooterDetails";
            f.ReportData = headerFooterDetails;
            ClientStatement.Add(f);
            // ReportType comes straight from the search model. DeviceInfo asks for an 8.5in by
            // 11in page with half-inch top and bottom margins and leaves OutputFormat empty.
            ReportExportModel reportExportModel = new ReportExportModel()
            {
                FileName = "ClientInterestStatement",
                ReportType = interestsearch.ReportType,
                ReportDataCollection = ClientStatement,
                ReportName = "rptClientInterestStatement.rdlc",
                DeviceInfo = "<DeviceInfo>" +
                            "  <OutputFormat></OutputFormat>" +
                            "  <PageWidth>8.5in</PageWidth>" +
                            "  <PageHeight>11in</PageHeight>" +
                            "  <MarginTop>0.5in</MarginTop>" +
                            "  <MarginBottom>0.5in</MarginBottom>" +
                            "</DeviceInfo>"
            };
            return reportExportModel;
        }
    }
}
