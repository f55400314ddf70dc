/*
 * Reads accounts receivable aging by invoice date from stored procedures on the instance's own
 * JALRINEX context. Four methods turn one InvoiceDateAgingSearchModel into the same eight named
 * parameters. They differ only in the procedure called and in what they do with its rows: client
 * and customer detail return the rows as they come, invoice detail copies each row into a new
 * model with a notes label, and export reads them into a list. A fifth method runs a customer
 * aging procedure that takes no parameters.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class InvoiceDateAgingRepository : EntityFrameworkRepository<Invoice, Int32>, IInvoiceDateAgingRepository
    {

        #region public properties
        public DbContext Entities { get; set; }

        #endregion

        #region constructor

        public InvoiceDateAgingRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        #region public methods (for Client Detail, Customer Detail, Invoice detail)

        /// <summary>
        /// Returns the client-level aging rows without calling ToList, so the result is whatever
        /// ExecuteStoredProcedure gives back.
        /// </summary>
        public IEnumerable<ARAgingListModel> getInvoiceDateAgingClientDetail(InvoiceDateAgingSearchModel invDateAgingSearch)
        {
            try
            {
                SqlParameter param2, param3, param4;
                // A null AsofDate, InvoiceNo or PONumber is sent as an empty string, not as SQL
                // NULL.
                SqlParameter param1 = invDateAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", invDateAgingSearch.AsofDate);
                param2 = invDateAgingSearch.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", invDateAgingSearch.InvoiceNo);
                param3 = invDateAgingSearch.PONumber == null ? new SqlParameter("PONumber", "") : new SqlParameter("PONumber", invDateAgingSearch.PONumber);
                // Eligibility and AccountExecutive are passed through without any fallback value.
                param4 = new SqlParameter("IsEligible", invDateAgingSearch.Eligibility);
                SqlParameter param5 = new SqlParameter("AccExecutive", invDateAgingSearch.AccountExecutive);
                // PastDue goes out as @InvoiceDate. Both null and "0" become an empty string, so
                // "0" means the same as no value here.
                SqlParameter param6 = invDateAgingSearch.PastDue == null || invDateAgingSearch.PastDue == "0" ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", invDateAgingSearch.PastDue);
                // Convert.ToInt32 maps a null CustomerId to 0.
                SqlParameter param7 = new SqlParameter("CustomerId", Convert.ToInt32(invDateAgingSearch.CustomerId));
                // ClientId is passed as given, unlike CustomerId, which is converted first.
                SqlParameter param8 = new SqlParameter("ClientId", invDateAgingSearch.ClientId);
                // The names bind to the @ placeholders in the EXEC text, and this array keeps the
                // same order.
                object[] parameters = { param1, param2, param3, param4, param5, param6, param7, param8 };
                var responseData = ExecuteStoredProcedure<ARAgingListModel>(
                                        @"EXEC [JALRINEX_SP_GetInvoiceDateAgingClientDetail] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@InvoiceDate,@CustomerId,@ClientId", parameters);

                return responseData;
            }
            catch (Exception ex)
            {
                // throw; passes the exception on with its stack trace intact.
                throw;
            }
        }
        /// <summary>
        /// Builds its parameters exactly as the client detail method does, but runs the customer
        /// detail procedure.
        /// </summary>
        public IEnumerable<ARAgingListModel> getInvoiceDateAgingCustomerDetail(InvoiceDateAgingSearchModel invDateAgingSearch)
        {
            try
            {
                SqlParameter param2, param3, param4;
                SqlParameter param1 = invDateAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", invDateAgingSearch.AsofDate);
                param2 = invDateAgingSearch.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", invDateAgingSearch.InvoiceNo);
                param3 = invDateAgingSearch.PONumber == null ? new SqlParameter("PONumber", "") : new SqlParameter("PONumber", invDateAgingSearch.PONumber);
                param4 = new SqlParameter("IsEligible", invDateAgingSearch.Eligibility);
                SqlParameter param5 = new SqlParameter("AccExecutive", invDateAgingSearch.AccountExecutive);
                SqlParameter param6 = invDateAgingSearch.PastDue == null || invDateAgingSearch.PastDue == "0" ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", invDateAgingSearch.PastDue);
                SqlParameter param7 = new SqlParameter("CustomerId", Convert.ToInt32(invDateAgingSearch.CustomerId));
                SqlParameter param8 = new SqlParameter("ClientId", invDateAgingSearch.ClientId);

                object[] parameters = { param1, param2, param3, param4, param5, param6, param7, param8 };
                var responseData = ExecuteStoredProcedure<ARAgingListModel>(
                                        @"EXEC [JALRINEX_SP_GetInvoiceDateAgingCustomerDetail] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@InvoiceDate,@CustomerId,@ClientId", parameters);

                // The rows are returned as produced, with no copy and no ToList.
                return responseData;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns invoice-level rows, each copied into a fresh model that adds NotesString.
        /// </summary>
        public IEnumerable<ARAgingListModel> getInvoiceDateAgingInvoiceDetail(InvoiceDateAgingSearchModel invDateAgingSearch)
        {
            try
            {
                SqlParameter param2, param3, param4;
                SqlParameter param1 = invDateAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", invDateAgingSearch.AsofDate);
                param2 = invDateAgingSearch.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", invDateAgingSearch.InvoiceNo);
                param3 = invDateAgingSearch.PONumber == null ? new SqlParameter("PONumber", "") : new SqlParameter("PONumber", invDateAgingSearch.PONumber);
                param4 = new SqlParameter("IsEligible", invDateAgingSearch.Eligibility);
                SqlParameter param5 = new SqlParameter("AccExecutive", invDateAgingSearch.AccountExecutive);
                SqlParameter param6 = invDateAgingSearch.PastDue == null || invDateAgingSearch.PastDue == "0" ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", invDateAgingSearch.PastDue);
                SqlParameter param7 = new SqlParameter("CustomerId", Convert.ToInt32(invDateAgingSearch.CustomerId));
                SqlParameter param8 = new SqlParameter("ClientId", invDateAgingSearch.ClientId);

                object[] parameters = { param1, param2, param3, param4, param5, param6, param7, param8 };
                // Unlike the other detail calls, this one runs the invoice list procedure.
                var responseData = ExecuteStoredProcedure<ARAgingListModel>(
                                        @"EXEC [JALRINEX_SP_GetInvoiceDateAgingInvoiceList] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@InvoiceDate,@CustomerId,@ClientId", parameters);
                
                // The Select is lazy and runs as the caller enumerates. Only the listed fields are
                // copied, so any other ARAgingListModel property keeps its default, and a new
                // column must be added here to reach the caller. NotesString is "View Notes" for
                // any non-null Notes, even an empty one, and "" for null.
                return responseData.Select(x => new ARAgingListModel()
                {
                    ClientId = x.ClientId,
                    CustomerId = x.CustomerId,
                    InvoiceDate = x.InvoiceDate,
                    DueDate = x.DueDate,
                    Notes = x.Notes,
                    NotesString = x.Notes == null ? "" : "View Notes",
                    AssignmentId = x.AssignmentId,
                    InvoiceNo = x.InvoiceNo,
                    PONumber = x.PONumber,
                    Status = x.Status,
                    Current_ = x.Current_,
                    Days_1_30 = x.Days_1_30,
                    Days_31_60 = x.Days_31_60,
                    Days_61_90 = x.Days_61_90,
                    Days_91_120 = x.Days_91_120,
                    Days_Above120 = x.Days_Above120
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region public methods (for Export)

        /// <summary>
        /// Uses the same eight parameters, but the export procedure's rows are read into a list
        /// before returning.
        /// </summary>
        public IEnumerable<ARAgingListModel> getInvoiceDateAgingExportData(InvoiceDateAgingSearchModel invDateAgingSearch)
        {
            try
            {
                SqlParameter param2, param3, param4;
                SqlParameter param1 = invDateAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", invDateAgingSearch.AsofDate);
                param2 = invDateAgingSearch.InvoiceNo == null ? new SqlParameter("InvoiceNo", "") : new SqlParameter("InvoiceNo", invDateAgingSearch.InvoiceNo);
                param3 = invDateAgingSearch.PONumber == null ? new SqlParameter("PONumber", "") : new SqlParameter("PONumber", invDateAgingSearch.PONumber);
                param4 = new SqlParameter("IsEligible", invDateAgingSearch.Eligibility);
                SqlParameter param5 = new SqlParameter("AccExecutive", invDateAgingSearch.AccountExecutive);
                SqlParameter param6 = invDateAgingSearch.PastDue == null || invDateAgingSearch.PastDue == "0" ? new SqlParameter("InvoiceDate", "") : new SqlParameter("InvoiceDate", invDateAgingSearch.PastDue);
                SqlParameter param7 = new SqlParameter("CustomerId", Convert.ToInt32(invDateAgingSearch.CustomerId));
                SqlParameter param8 = new SqlParameter("ClientId", invDateAgingSearch.ClientId);

                object[] parameters = { param1, param2, param3, param4, param5, param6, param7, param8 };
                var responseData = ExecuteStoredProcedure<ARAgingListModel>(
                                        @"EXEC [JALRINEX_SP_GetInvoiceDateAGingReportForExport] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@InvoiceDate,@CustomerId,@ClientId", parameters).ToList();
                // Because of ToList, errors from the procedure are raised inside the try and
                // rethrown as they are.
                return responseData;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes no filter and has no try/catch, so exceptions reach the caller directly; ToList
        /// reads all rows before returning.
        /// </summary>
        public IEnumerable<CustomerAgingByInvoiceDateModel> GetCustomerAgingByInvoiceDate()
        {
            var responseData = ExecuteStoredProcedure<CustomerAgingByInvoiceDateModel>(
                                       @"EXEC [JALRINEX_SP_GetCustomerInvoiceDateAging]").ToList();
            return responseData;
        }
        #endregion
    }
}
