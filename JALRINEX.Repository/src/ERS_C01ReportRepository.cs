/*
 * Fetches the ERS_C01 report rows and its export rows for one date. It calls two stored procedures
 * through the inherited ExecuteStoredProcedure on the context set up in the constructor.
 */
using JALRINEX.Common;
using JALRINEX.Common.Exceptions;
using JALRINEX.Models;
using SqlProvider;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class ERS_C01ReportRepository : EntityFrameworkRepository<Transaction, int>, IERS_C01ReportRepository
    {
        public DbContext Entities { get; set; }

        public ERS_C01ReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public IEnumerable<ERS_C01ReportListModel> GetERS_C01Report(ERS_C01ReportModel reportFilter)
        {
            try
            {
                // A null StartDate is sent as SQL NULL under the parameter name DATE, which
                // matches @DATE in the command text.
                SqlParameter _Date = reportFilter.StartDate == null ? new SqlParameter("DATE", System.DBNull.Value) : new SqlParameter("DATE", reportFilter.StartDate);
                object[] _params = { _Date};

                IEnumerable<ERS_C01ReportListModel> coll_Payment = ExecuteStoredProcedure<ERS_C01ReportListModel>("EXEC [JALRINEX_SP_GetERSC01Report] @DATE", _params);
                // ToList copies the rows into a list before returning, so callers get a fixed
                // collection.
                return coll_Payment.ToList();
            }
            catch (Exception)
            {
                throw;
            }
         }
        /// <summary>
        /// Uses the same date handling as the report above, sent to the export procedure with the
        /// export row type.
        /// </summary>
        public IEnumerable<ERS_C01ExportReportModel> GetERS_C01ExportReport(ERS_C01ReportModel reportFilter)
        {
            try
            {
                SqlParameter _Date = reportFilter.StartDate == null ? new SqlParameter("DATE", System.DBNull.Value) : new SqlParameter("DATE", reportFilter.StartDate);
                object[] _params = { _Date };

                IEnumerable<ERS_C01ExportReportModel> coll_Payment = ExecuteStoredProcedure<ERS_C01ExportReportModel>("EXEC [JALRINEX_SP_GetERSC01ExportReport] @DATE", _params);
                return coll_Payment.ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
