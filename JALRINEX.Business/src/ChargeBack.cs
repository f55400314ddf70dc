/*
 * Backs the chargeback report with lookups for the filter screen, a filtered list, and an export
 * package built from the same repository query. The export adds the client name and date range as
 * report parameters. The chargeback type lookup is built from the ChargeBackType enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
   public class ChargeBack:IChargeBack 
   {
       #region Public Properties

       public IAccountExecutive AccountExecutive { get; set; }
       public IClientDetail ClientDetail { get; set; }
       public ICustomerDetail CustomerDetail { get; set; }
       public IChargeBackReportRepository Repository { get; set; }
       #endregion

       #region Constructors
       public ChargeBack(IAccountExecutive accountExecutive, IClientDetail clientDetail, ICustomerDetail customerDetail, IChargeBackReportRepository repository)
        {

            AccountExecutive = accountExecutive;
            ClientDetail = clientDetail;
            CustomerDetail = customerDetail;
            Repository = repository;
        }
        #endregion

        
       
       #region Public Methods

       /// <summary>
       /// Gets the charge back look ups.
       /// </summary>
       /// <returns></returns>
       public ResultModel getChargeBackLookUps()
        {

            // Entries are added to the Lookups dictionary that ResultModel creates; GetTypeList is
            // deferred and only runs when its list is enumerated.
            return new ResultModel()
            {
                Lookups = { 
                { "AccountExecutiveList", AccountExecutive.GetAccountExecutiveforLookup()},
                { "TypeList", GetTypeList()},
                { "ClientNameList", ClientDetail.GetClientforLookup()}
                }
            };

        }
       /// <summary>
       /// Gets the charge back filtered list.
       /// </summary>
       /// <param name="chargebacksearch">The chargebacksearch.</param>
       /// <returns></returns>
       public IEnumerable<ChargeBackListModel> GetChargeBackFilteredList(ChargeBackSearchModel chargebacksearch)
       {
           return Repository.getChargeBackFilteredData(chargebacksearch);
       }

       /// <summary>
       /// Export Report
       /// </summary>
       /// <param name="search"></param>
       /// <returns></returns>
       public ReportExportModel ExportChargeBackReport(ChargeBackSearchModel search)
       {
           try
           {
               List<ChargeBackListModel> ChargeBackData = new List<ChargeBackListModel>();
               // ToList runs the query once, so the client name lookup and the report share the
               // same rows.
               ChargeBackData = Repository.getChargeBackFilteredData(search).ToList();

               List<ReportParametersModel> ReportParameters = new List<ReportParametersModel>();

               // A ClientId of 0 means all clients. Otherwise the name comes from the first
               // returned row with that client; if no row matches, FirstOrDefault gives null as
               // the parameter value.
               var clientName = search.ClientId == 0 || search == null ? "All Clients" : ChargeBackData.Where(f => f.ClientId == search.ClientId).Select(f => f.ClientName).FirstOrDefault();
               ReportParameters.Add(new ReportParametersModel { ParamaterName = "clientName", Value = clientName });
               // StartDate and EndDate must both have values, because Value throws on a null date;
               // the slash in the format is the current culture's date separator.
               ReportParameters.Add(new ReportParametersModel { ParamaterName = "startDate", Value = search.StartDate.Value.ToString("MM/dd/yyyy") });
               ReportParameters.Add(new ReportParametersModel { ParamaterName = "endDate", Value = search.EndDate.Value.ToString("MM/dd/yyyy") });
               // A null reportType defaults to Excel, and the device info sets an 11 by 11 inch
               // page.
               return new ReportExportModel()
               {
                   FileName = "ChargebackReport",
                   ReportType = search.reportType == null ? "Excel" : search.reportType,
                   ReportData = ChargeBackData,
                   DataSetName = "dsChargeBackData",
                   ReportName = "rptChargeBackReport.rdlc",
                   ReportParametersCollection = ReportParameters,
                   DeviceInfo = "<DeviceInfo>" +
                 "  <OutputFormat></OutputFormat>" +
                 "  <PageWidth>11in</PageWidth>" +
                 "  <PageHeight>11in</PageHeight>" +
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
       /// <summary>
       /// Each ChargeBackType member becomes a lookup item with its GetDescription text and its
       /// numeric value as a string, so a member of value 2 gives value "2". Select is lazy, so the
       /// list is rebuilt each time it is enumerated.
       /// </summary>
       public IEnumerable<BaseLookup> GetTypeList()
       {
           return Enum.GetValues(typeof(GlobalEnums.ChargeBackType)).Cast<GlobalEnums.ChargeBackType>().Select(x => new BaseLookup
           {
               text = x.GetDescription(),
               value = Convert.ToInt32(x).ToString()
           });
       }
   }
}
