/*
 * Runs the accounts-receivable aging stored procedures for the client, customer, invoice and
 * export views and returns their rows as ARAgingListModel. Each method turns the same
 * ARAgingSearchModel into seven SQL parameters, replacing empty filters with empty strings, and
 * passes them to one procedure. Only the invoice view reshapes the rows afterwards. The class owns
 * one JALRINEXEntities context, which the constructor creates and shares with the base repository
 * that runs the procedures.
 */
using System;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class ARAgingReportRepository : EntityFrameworkRepository<Invoice, int>, IARAgingReportRepository
    {
        /// <summary>
        /// Holds the same object the constructor gives to the base class's DbContext, so work
        /// through either property uses one context.
        /// </summary>
        public DbContext Entities { get; set; }

        // constructor used at the time of Dependancy Injection
        public ARAgingReportRepository()
        {
            // Assigning one new context to both Entities and DbContext keeps them as the same
            // object, and each repository instance gets its own context.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #region IARAging  Repository Methods
        /// <summary>
        /// Gets the AR Aging Receivable list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ARAgingListModel> getARAgingClientDetail(ARAgingSearchModel arAgingSearch)
        {

            try
            {
                // A null as-of date is sent as an empty string rather than DBNull, so the
                // procedure gets a value for every parameter. Null InvoiceNo and PONumber follow
                // the same rule.
                var param1 = (arAgingSearch.AsofDate == null) ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", arAgingSearch.AsofDate);
                var param2 = new SqlParameter("InvoiceNo", arAgingSearch.InvoiceNo == null ? "" : arAgingSearch.InvoiceNo);
                var param3 = new SqlParameter("PONumber", arAgingSearch.PONumber == null ? "" : arAgingSearch.PONumber);
                // Eligibility, account executive and recourse have no null handling, so whatever
                // the search model holds, defaults included, reaches the procedure unchanged.
                var param4 = new SqlParameter("IsEligible", arAgingSearch.Eligibility);
                var param5 = new SqlParameter("AccExecutive", arAgingSearch.AccountExecutive);
                // A PastDue of null or "0" means no past-due filter and becomes an empty string.
                // For example, "0" is sent as "", while "30" is sent as "30".
                var param6 = (arAgingSearch.PastDue == null || arAgingSearch.PastDue == "0") ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", arAgingSearch.PastDue);
                var param7 = new SqlParameter("IsRecourse", arAgingSearch.RecourseId);


                // The EXEC text lists the variables positionally, so their order must follow the
                // procedure's own parameter order. The values themselves are bound to the
                // variables by parameter name.
                var param = new[] { param1, param2, param3, param4, param5, param6, param7 };
                return ExecuteStoredProcedure<ARAgingListModel>("EXEC [JALRINEX_SP_GetARAGingClientDetail] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@PastDue,@IsRecourse", param);
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace. Nothing is logged or wrapped.
                throw;
            }
        }

        /// <summary>
        /// Gets the AR Aging Receivable list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ARAgingListModel> getARAgingCustomerDetail(ARAgingSearchModel arAgingSearch)
        {

            try
            {
                // Builds the same seven parameters as getARAgingClientDetail, so a change to the
                // filter rules has to be made in every method of this class.
                var param1 = (arAgingSearch.AsofDate == null) ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", arAgingSearch.AsofDate);
                var param2 = new SqlParameter("InvoiceNo", arAgingSearch.InvoiceNo == null ? "" : arAgingSearch.InvoiceNo);
                var param3 = new SqlParameter("PONumber", arAgingSearch.PONumber == null ? "" : arAgingSearch.PONumber);
                var param4 = new SqlParameter("IsEligible", arAgingSearch.Eligibility);
                var param5 = new SqlParameter("AccExecutive", arAgingSearch.AccountExecutive);
                var param6 = (arAgingSearch.PastDue == null || arAgingSearch.PastDue == "0") ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", arAgingSearch.PastDue);
                var param7 = new SqlParameter("IsRecourse", arAgingSearch.RecourseId);


                var param = new[] { param1, param2, param3, param4, param5, param6, param7 };
                // This view differs from the client view only in the procedure it calls.
                return ExecuteStoredProcedure<ARAgingListModel>("EXEC [JALRINEX_SP_GetARAgingCustomerDetail] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@PastDue,@IsRecourse", param);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the AR Aging Receivable list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ARAgingListModel> getARAgingInvoiceDetail(ARAgingSearchModel arAgingSearch)
        {

            try
            {
                // The parameters are built by the same rules as the client and customer views.
                var param1 = (arAgingSearch.AsofDate == null) ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", arAgingSearch.AsofDate);
                var param2 = new SqlParameter("InvoiceNo", arAgingSearch.InvoiceNo == null ? "" : arAgingSearch.InvoiceNo);
                var param3 = new SqlParameter("PONumber", arAgingSearch.PONumber == null ? "" : arAgingSearch.PONumber);
                var param4 = new SqlParameter("IsEligible", arAgingSearch.Eligibility);
                var param5 = new SqlParameter("AccExecutive", arAgingSearch.AccountExecutive);
                var param6 = (arAgingSearch.PastDue == null || arAgingSearch.PastDue == "0") ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", arAgingSearch.PastDue);
                var param7 = new SqlParameter("IsRecourse", arAgingSearch.RecourseId);


                var param = new[] { param1, param2, param3, param4, param5, param6, param7 };
                // The rows are not returned as they come back; the projection below reshapes each
                // one first.
                var  StoredProcList = ExecuteStoredProcedure<ARAgingListModel>("EXEC [JALRINEX_SP_GetARAgingInvoiceList] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@PastDue,@IsRecourse", param);

                // Copies each row into a new model and sets NotesString to "View Notes" when Notes
                // is not null, or to "" otherwise. Properties not listed stay at their defaults.
                // Select is deferred, so the projection runs when the caller enumerates the
                // result, outside this try block.
                return StoredProcList.Select(x => new ARAgingListModel
                {
                    ClientId = x.ClientId,
                    CustomerId = x.CustomerId,
                    InvoiceDate = x.InvoiceDate,
                    DueDate = x.DueDate,
                    Notes = x.Notes,
                    NotesString=x.Notes != null ? "View Notes" : "",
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

        /// <summary>
        /// Gets the AR Aging Report data for export.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ARAgingListModel> getARAgingExportData(ARAgingSearchModel arAgingSearch)
        {

            try
            {
                var param1 = (arAgingSearch.AsofDate == null) ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", arAgingSearch.AsofDate);

                // The export blanks both a real null and the literal text "null", as sent from a
                // query string.
                var param2 = new SqlParameter("InvoiceNo", (arAgingSearch.InvoiceNo == null || arAgingSearch.InvoiceNo == "null") ? "" : arAgingSearch.InvoiceNo);
                // PONumber is cleared by the same null-or-"null" rule as InvoiceNo.
                var param3 = new SqlParameter("PONumber", (arAgingSearch.PONumber == null || arAgingSearch.PONumber == "null") ? "" : arAgingSearch.PONumber);
                var param4 = new SqlParameter("IsEligible", arAgingSearch.Eligibility);
                var param5 = new SqlParameter("AccExecutive", arAgingSearch.AccountExecutive);
                // In the export, PastDue also treats the text "null" as no filter, alongside null
                // and "0".
                var param6 = (arAgingSearch.PastDue == null || arAgingSearch.PastDue == "0" || arAgingSearch.PastDue == "null") ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", arAgingSearch.PastDue);
                var param7 = new SqlParameter("IsRecourse", arAgingSearch.RecourseId);


                var param = new[] { param1, param2, param3, param4, param5, param6, param7 };
                // ToList reads every row before returning, so a failure while reading is raised
                // inside this method.
                return ExecuteStoredProcedure<ARAgingListModel>("EXEC [JALRINEX_SP_GetARAGingReportForExport] @AsofDate,@InvoiceNo,@PONumber,@IsEligible,@AccExecutive,@PastDue,@IsRecourse", param).ToList();
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
    }
}
