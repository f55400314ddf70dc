/*
 * Reads ineligible-invoice and client-aging report data for the reporting screens, mostly by
 * running stored procedures through the inherited ExecuteStoredProcedure, plus one LINQ query that
 * builds a customer lookup for a client. The ineligible-invoice methods all get their six filter
 * parameters from GetParameters, which resolves the client id and swaps missing text for empty
 * strings before the procedures run. The two report methods run several procedures in turn and
 * gather their materialized rows into one ResultModel dictionary under fixed keys. The
 * client-aging methods build their own parameter arrays and copy each row into a new model,
 * filling display fields such as the notes label and eligibility text.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    public class IneligibleInvoiceRepository : EntityFrameworkRepository<Invoice, int>, IIneligibleInvoiceRepository
    {
        /// <summary>
        /// Holds the same context object that the constructor also gives the inherited DbContext,
        /// so the LINQ lookup and the stored-procedure calls share one JALRINEXEntities instance.
        /// </summary>
        public DbContext Entities { get; set; }
        public IneligibleInvoiceRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Returns one entry per customer with an active relationship to the client and an active
        /// customer record. Grouping on Id and name collapses a customer linked by several active
        /// relationship rows into a single entry; the final OrderBy on the trimmed text sets the
        /// order. ToList runs the query before returning, so callers never enumerate against the
        /// context later.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId)
        {
            return (from custclnt in Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true)
                    join cust in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true) on custclnt.CustomerId equals cust.Id
                    where custclnt.ClientId == ClientId
                    orderby cust.CustomerName
                    select new
                    {
                         CustomerName = cust.CustomerName,
                         Id = cust.Id
                    }
                      into q
                      group q by new
                      {
                          Id = q.Id,
                          CustomerName = q.CustomerName
                      }
                          into g
                          select new BaseLookupInt
                          {
                              text = g.Key.CustomerName.Trim(),
                              value = g.Key.Id
                          }).OrderBy(x => x.text).ToList();
        }

        /// <summary>
        /// Runs the export procedure with the shared filter parameters and copies each row,
        /// changing only IneligibleAmount. A row whose ReasonCode is exactly "" gets 0 instead of
        /// its amount; for example amount 250.00 with ReasonCode "" becomes 0, while a null
        /// ReasonCode is not equal to "" and keeps 250.00.
        /// </summary>
        public IEnumerable<IneligibleInvoiceListModel> GetInvoiceListOnFilter(IneligibleInvoiceReportModel model)
        {
            try
            {
                var param = GetParameters(model);
                const string spQuery = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportExport @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
                // The Select is not materialized here, so the copies are made as the caller
                // enumerates the result.
                return ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQuery, param).ToList().ToList().Select(res => new IneligibleInvoiceListModel()
                {
                    ClientId = res.ClientId,
                    ClientName = res.ClientName,
                    CustomerId = res.CustomerId,
                    CustomerName = res.CustomerName,
                    ReasonCode = res.ReasonCode,
                    IneligibleAmount = res.ReasonCode != "" ? res.IneligibleAmount : 0m,
                    Current_ = res.Current_,
                    Days_1_30 = res.Days_1_30,
                    Days_31_60 = res.Days_31_60,
                    Days_61_90 = res.Days_61_90,
                    Days_91_120 = res.Days_91_120,
                    Days_above120 = res.Days_above120,
                    Subtotal = res.Subtotal,
                    DueDate = res.DueDate,
                    InvoiceDate = res.InvoiceDate,
                    InvoiceId = res.InvoiceId,
                    InvoiceNo = res.InvoiceNo,
                    Notes = res.Notes
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the client, customer and invoice procedures one after another with the same filter
        /// values and returns their rows under the keys ClientList, CustomerList and InvoiceList,
        /// which callers use to find each list.
        /// </summary>
        public ResultModel GetIneligbleInoviceReport(IneligibleInvoiceReportModel model)
        {
            ResultModel result = new ResultModel();
            // Each query gets its own parameter array from GetParameters, so no SqlParameter
            // object is handed to more than one command; ADO.NET rejects adding a parameter that
            // already belongs to another command's collection.
            var paramClietReport = GetParameters(model);
            var spQueryClientReport = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportClient @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
            // ToList reads all rows now, so each procedure finishes before the next one starts and
            // the dictionary holds data, not pending queries.
            IEnumerable<IneligibleInvoiceListModel> ClientReprt = ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQueryClientReport, paramClietReport).ToList();

            var paramCustomersReport = GetParameters(model);
            var spQueryCustomerReport = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportCustomer @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
            IEnumerable<IneligibleInvoiceListModel> CustomerReprt = ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQueryCustomerReport, paramCustomersReport).ToList();

            var paramInvoiceReport = GetParameters(model);
            var spQueryInvoiceReport = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportInvoice @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
            IEnumerable<IneligibleInvoiceListModel> InvoiceReprt = ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQueryInvoiceReport, paramInvoiceReport).ToList();
            result.Datas = new Dictionary<string, IEnumerable<object>>();
            result.Datas.Add("ClientList", ClientReprt);
            result.Datas.Add("CustomerList", CustomerReprt);
            result.Datas.Add("InvoiceList", InvoiceReprt);
            return result;
        }

        /// <summary>
        /// Builds the six named parameters that every ineligible-invoice procedure expects, in the
        /// same order as their placeholders. Text filters that are null go in as empty strings,
        /// AccountExecutive and CustomerId go in as they are.
        /// </summary>
        private static object[] GetParameters(IneligibleInvoiceReportModel model)
        {
            // ClientId wins when positive, else ClientId_Fil when positive, else 0; for example
            // ClientId 0 with ClientId_Fil 7 gives 7, and both at 0 gives 0.
            int clientId = model.ClientId > 0 ? model.ClientId : model.ClientId_Fil > 0 ? model.ClientId_Fil : 0;
            SqlParameter param1 = new SqlParameter("ClientId", clientId);
            SqlParameter param2 = new SqlParameter("InvoiceNo", model.InvoiceNo ?? "");
            SqlParameter param3 = new SqlParameter("AccountExecutive", model.AccountExecutive);
            // A missing as-of date is sent as an empty string rather than left out, so the @Date
            // placeholder always has a value.
            SqlParameter param4 = model.AsofDate != null ? new SqlParameter("Date", model.AsofDate) : new SqlParameter("Date", "");
            SqlParameter param4a = new SqlParameter("CustomerId", model.CustomerId);
            SqlParameter param5 = new SqlParameter("ReasonCode", model.ReasonCode ?? "");
            return new object[] { param1, param2, param3, param4, param4a, param5 };
        }

        /// <summary>
        /// Same as GetIneligbleInoviceReport but skips the client-level procedure, so the result
        /// has only the CustomerList and InvoiceList keys.
        /// </summary>
        public ResultModel GetIneligbleInoviceReportforClient(IneligibleInvoiceReportModel model)
        {
            ResultModel result = new ResultModel();
            var paramCustomersReport = GetParameters(model);
            var spQueryCustomerReport = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportCustomer @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
            IEnumerable<IneligibleInvoiceListModel> CustomerReprt = ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQueryCustomerReport, paramCustomersReport).ToList();
            var paramInvoiceReport = GetParameters(model);
            var spQueryInvoiceReport = "EXEC JALRINEX_SP_GetIneligibleInvoiceReportInvoice @ClientId,@InvoiceNo,@AccountExecutive,@Date,@CustomerId,@ReasonCode";
            IEnumerable<IneligibleInvoiceListModel> InvoiceReprt = ExecuteStoredProcedure<IneligibleInvoiceListModel>(spQueryInvoiceReport, paramInvoiceReport).ToList();
            result.Datas = new Dictionary<string, IEnumerable<object>>();
            result.Datas.Add("CustomerList", CustomerReprt);
            result.Datas.Add("InvoiceList", InvoiceReprt);
            return result;
        }

        /// <summary>
        /// Returns the customer rows for one client as of the given date, materialized with ToList
        /// and without any change to the rows.
        /// </summary>
        public IEnumerable<ClientAgingListModel> GetCustomerList(int clientId, DateTimeOffset asOfDate)
        {
            var param1 = new SqlParameter("ClientId", clientId);
            var param2 = new SqlParameter("AsOfDate", asOfDate);
            object[] param = { param1, param2 };
            const string spQuery = "EXEC JALRINEX_sp_GetCustomerListwithClientId @ClientId, @AsOfDate";
            return ExecuteStoredProcedure<ClientAgingListModel>(spQuery, param).ToList();
        }

        /// <summary>
        /// Returns every invoice of a client as of the given date, copying each row and adding
        /// display fields: "View Notes" when Notes is not null (even when empty), 0 for a missing
        /// gross, discount or invoice amount, and "Eligible" or "In Eligible" from IsEligible.
        /// </summary>
        public IEnumerable<ClientAgingListModel> GetInvoiceList(int clientId, DateTimeOffset asOfDate)
        {
            var param1 = new SqlParameter("ClientId", clientId);
            var param2 = new SqlParameter("AsOfDate", asOfDate);
            object[] param = { param1, param2 };
            // This text has no EXEC keyword; SQL Server still runs the procedure because its name
            // is the first statement of the batch.
            const string spQuery = "JALRINEX_SP_GetAllInvoicesByClient @ClientId, @AsOfDate";
            return ExecuteStoredProcedure<ClientAgingListModel>(spQuery, param).Select(x => new ClientAgingListModel
            {
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                InvoiceDueDate = x.InvoiceDueDate,
                Notes = x.Notes,
                Notestring = x.Notes != null ? "View Notes" : "",
                AssignmentId = x.AssignmentId,
                AssignmentNo = x.AssignmentNo,
                InvoiceDate = x.InvoiceDate,
                InvoiceNo = x.InvoiceNo,
                PONumber = x.PONumber,
                DueDate = x.DueDate,
                GrossAmount = x.GrossAmount ?? 0,
                DiscountAmount = x.DiscountAmount ?? 0,
                InvoiceAmount = x.InvoiceAmount ?? 0,
                Current_ = x.Current_,
                Days_1_30 = x.Days_1_30,
                Days_31_60 = x.Days_31_60,
                Days_61_90 = x.Days_61_90,
                Days_91_120 = x.Days_91_120,
                Days_Above120 = x.Days_Above120,
                Subtotal = x.Subtotal,
                EligibilityStatus = x.IsEligible ? "Eligible" : "In Eligible",
                IsVerified = x.IsVerified
            }).ToList();
        }

        /// <summary>
        /// Filters the client aging details. Null invoice number, assignment number and dates are
        /// sent as empty strings; ClientId, CustomerId and AsOfDate are sent as they are.
        /// </summary>
        public IEnumerable<ClientAgingListModel> GetClientAgingListOnFilter(ClientAgingModel model)
        {
            var param1 = new SqlParameter("ClientId", model.ClientId);
            var param2 = model.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", model.InvoiceNo);
            var param3 = model.AssignmentNo == null ? new SqlParameter("AssignmentNo", "") : new SqlParameter("AssignmentNo", model.AssignmentNo);
            var param4 = model.InvoiceDate == null ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", model.InvoiceDate);
            var param5 = model.DueDate == null ? new SqlParameter("DueDate", "") : new SqlParameter("DueDate", model.DueDate);
            var param6 = new SqlParameter("CustomerId", model.CustomerId);
            var param7 = new SqlParameter("AsOfDate", model.AsOfDate);

            // The parameters are matched to placeholders by name, so their order here does not
            // have to follow the @DueDate, @InvoiceDate order in the command text.
            object[] param = { param1, param2, param3, param4, param5, param6, param7 };
            const string spQuery = "EXEC JALRINEX_SP_GetClientAgingDetailsOnFilter @ClientId,@InvoiceNo,@AssignmentNo,@DueDate,@InvoiceDate,@CustomerId, @AsOfDate";

            // Rows are copied with the same notes label and zero-for-null amounts as
            // GetInvoiceList, but no EligibilityStatus or IsVerified is set here.
            return ExecuteStoredProcedure<ClientAgingListModel>(spQuery, param).ToList().Select(x => new ClientAgingListModel
            {
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                InvoiceDueDate = x.InvoiceDueDate,
                Notes = x.Notes,
                Notestring = x.Notes != null ? "View Notes" : "",
                AssignmentId = x.AssignmentId,
                AssignmentNo = x.AssignmentNo,
                InvoiceDate = x.InvoiceDate,
                InvoiceNo = x.InvoiceNo,
                PONumber = x.PONumber,
                DueDate = x.DueDate,
                GrossAmount = x.GrossAmount ?? 0,
                DiscountAmount = x.DiscountAmount ?? 0,
                InvoiceAmount = x.InvoiceAmount ?? 0,
                Current_ = x.Current_,
                Days_1_30 = x.Days_1_30,
                Days_31_60 = x.Days_31_60,
                Days_61_90 = x.Days_61_90,
                Days_91_120 = x.Days_91_120,
                Days_Above120 = x.Days_Above120,
                Subtotal = x.Subtotal
            }).ToList();
        }

        /// <summary>
        /// Builds its parameters exactly as GetClientAgingListOnFilter does but calls the
        /// invoice-level procedure.
        /// </summary>
        public IEnumerable<ClientAgingListModel> GetInvoiceListOnClientAgingFilter(ClientAgingModel model)
        {
            var param1 = new SqlParameter("ClientId", model.ClientId);
            var param2 = model.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", model.InvoiceNo);
            var param3 = model.AssignmentNo == null ? new SqlParameter("AssignmentNo", "") : new SqlParameter("AssignmentNo", model.AssignmentNo);
            var param4 = model.InvoiceDate == null ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", model.InvoiceDate);
            var param5 = model.DueDate == null ? new SqlParameter("DueDate", "") : new SqlParameter("DueDate", model.DueDate);
            var param6 = new SqlParameter("CustomerId", model.CustomerId);
            var param7 = new SqlParameter("AsOfDate", model.AsOfDate);

            object[] param = { param1, param2, param3, param4, param5, param6, param7 };
            const string spQuery = "EXEC [JALRINEX_SP_GetInvoicesOnClientAgingFilter] @ClientId,@InvoiceNo,@AssignmentNo,@DueDate,@InvoiceDate,@CustomerId, @AsOfDate";

            // Unlike GetClientAgingListOnFilter, the copy also keeps ClientName and fills
            // EligibilityStatus and IsVerified, matching the fields GetInvoiceList produces.
            return ExecuteStoredProcedure<ClientAgingListModel>(spQuery, param).ToList().Select(x => new ClientAgingListModel
            {
                ClientId = x.ClientId,
                ClientName = x.ClientName,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                InvoiceDueDate = x.InvoiceDueDate,
                Notes = x.Notes,
                Notestring = x.Notes != null ? "View Notes" : "",
                AssignmentId = x.AssignmentId,
                AssignmentNo = x.AssignmentNo,
                InvoiceDate = x.InvoiceDate,
                InvoiceNo = x.InvoiceNo,
                PONumber = x.PONumber,
                DueDate = x.DueDate,
                GrossAmount = x.GrossAmount ?? 0,
                DiscountAmount = x.DiscountAmount ?? 0,
                InvoiceAmount = x.InvoiceAmount ?? 0,
                Current_ = x.Current_,
                Days_1_30 = x.Days_1_30,
                Days_31_60 = x.Days_31_60,
                Days_61_90 = x.Days_61_90,
                Days_91_120 = x.Days_91_120,
                Days_Above120 = x.Days_Above120,
                Subtotal = x.Subtotal,
                EligibilityStatus = x.IsEligible?"Eligible":"In Eligible",
                IsVerified = x.IsVerified
            }).ToList();
        }
    }
}
