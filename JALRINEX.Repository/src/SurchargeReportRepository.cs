/*
 * Runs the surcharge report stored procedures through the base repository's ExecuteStoredProcedure
 * and maps each result row onto a list model. Three methods take the same filter: a customer id
 * held as text, where null or the literal "null" is sent as a database null, and an optional
 * statement date, sent as a null when missing. The customer and client reports are turned into
 * lists before they are returned, while the export and client-list methods return the procedure
 * result as it comes back. Every catch block rethrows, so callers see the exception.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    public class SurchargeReportRepository : EntityFrameworkRepository<SurchargeReport, int>, ISurchargeReportRepository
    {
        public System.Data.Entity.DbContext Entities
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SurchargeReportRepository()
        {
            this.Entities = new JALRINEX.Models.JALRINEXEntities();
            this.DbContext = Entities;
        }

        public IEnumerable<SurchageReportListModel> GetCustomerSurchargeReport(SurchargeReportSearchModel reportFilter)
        {
            try
            {
                // For example, "42" becomes the integer 42, while text that is not a number makes
                // Convert.ToInt32 throw, and that exception is rethrown below.
                SqlParameter customerIdparam = (reportFilter.CustomerId == "null" || (reportFilter.CustomerId == null)) ? new SqlParameter("CustomerId", DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(reportFilter.CustomerId));
                SqlParameter statementDateParam = !reportFilter.StatementDate.HasValue ? new SqlParameter("StatementDate", DBNull.Value) : new SqlParameter("StatementDate", reportFilter.StatementDate);

                // The parameters fill @CustomerId and @StatementDate in the EXEC text by position,
                // so the order of the two arguments must match the procedure's signature.
                var mtStatement = this.ExecuteStoredProcedure<SurchageReportListModel>("EXEC [JALRINEX_SP_GetCustomerSurchargeReport] @CustomerId, @StatementDate", customerIdparam, statementDateParam).ToList();

                return mtStatement;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public IEnumerable<SurchageReportListModel> GetClientSurchargeReport(SurchargeReportSearchModel reportFilter)
        {
            try
            {
                // Same customer and date mapping as the customer report, so the two procedures
                // receive identical filter values.
                SqlParameter customerIdparam = (reportFilter.CustomerId == "null" || (reportFilter.CustomerId == null)) ? new SqlParameter("CustomerId", DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(reportFilter.CustomerId));
                SqlParameter statementDateParam = !reportFilter.StatementDate.HasValue ? new SqlParameter("StatementDate", DBNull.Value) : new SqlParameter("StatementDate", reportFilter.StatementDate);

                var mtStatement = this.ExecuteStoredProcedure<SurchageReportListModel>("EXEC [JALRINEX_SP_GetClientSurchargeReport] @CustomerId, @StatementDate", customerIdparam, statementDateParam).ToList();

                return mtStatement;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public IEnumerable<SurchageReportListModel> GetSurchargeReportForExport(SurchargeReportSearchModel reportFilter)
        {
            try
            {
                SqlParameter customerIdparam = (reportFilter.CustomerId == "null" || (reportFilter.CustomerId == null)) ? new SqlParameter("CustomerId", DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(reportFilter.CustomerId));
                SqlParameter statementDateParam = !reportFilter.StatementDate.HasValue ? new SqlParameter("StatementDate", DBNull.Value) : new SqlParameter("StatementDate", reportFilter.StatementDate);

                // Unlike the two reports above, no ToList is applied here; the result goes back
                // exactly as ExecuteStoredProcedure returned it.
                var mtStatement = this.ExecuteStoredProcedure<SurchageReportListModel>("EXEC [JALRINEX_SP_GetSurchargeReportForExport] @CustomerId, @StatementDate", customerIdparam, statementDateParam);

                return mtStatement;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public IEnumerable<SurchageReportLiteListModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel reportFilter)
        {
            try
            {
                // Client and customer ids are passed as they stand, with no mapping of null or
                // "null" to a database null.
                SqlParameter customerIdparam = new SqlParameter("ClientId", reportFilter.ClientId);
                SqlParameter customerIdparam1 = new SqlParameter("CustomerId", reportFilter.CustomerId);
                // A missing as-of date is sent as a database null for @Date.
                SqlParameter dateparam = !reportFilter.AsOfDate.HasValue ? new SqlParameter("Date", DBNull.Value) : new SqlParameter("Date", reportFilter.AsOfDate);

                var mtStatement = this.ExecuteStoredProcedure<SurchageReportLiteListModel>("EXEC [JALRINEX_SP_GetSurchargeReportOnClientList] @ClientId, @CustomerId, @Date", customerIdparam, customerIdparam1, dateparam);

                return mtStatement;
            }
            catch (Exception e)
            {
                 throw e;
            }
        }
    }
}
