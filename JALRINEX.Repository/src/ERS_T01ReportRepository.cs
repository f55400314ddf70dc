/*
 * Fetches the ERS_T01 report for display and for export. Both methods call a stored procedure with
 * the same two filter values from ERS_T01ReportModel and read every row into a list before
 * returning, using the context created in the constructor.
 */
using System;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class ERS_T01ReportRepository : EntityFrameworkRepository<Transaction, int>, IERS_T01ReportRepository
    {
        public DbContext Entities { get; set; }

        // constructor used at the time of Dependancy Injection
        public ERS_T01ReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #region IERS_T01ReportRepository methods Implementation
        /// <summary>
        /// Gets the ERS_T01 report list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ERS_T01ReportListModel> GetERS_T01Report(ERS_T01ReportModel reportFilter)
        {
            try
            {
                // A null StartDate is sent as DBNull.Value, so the procedure receives SQL NULL.
                // The aging reports send an empty string in the same case.
                var param1 = (reportFilter.StartDate == null) ? new SqlParameter("StartDate", DBNull.Value) : new SqlParameter("StartDate", reportFilter.StartDate);
                // IsDailyClientReport is passed to the procedure unchanged.
                var param2 = new SqlParameter("IsDailyClientReport", reportFilter.IsDailyClientReport);
                var param = new[] { param1, param2 };
                return ExecuteStoredProcedure<ERS_T01ReportListModel>("EXEC [JALRINEX_SP_GetERS_T01Report] @StartDate,@IsDailyClientReport", param).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the same parameters as GetERS_T01Report but calls a different procedure and maps
        /// its rows to the export model.
        /// </summary>
        public IEnumerable<ERS_T01ExportReportModel> GetERS_T01ExportReport(ERS_T01ReportModel reportFilter)
        {
            try
            {
                var param1 = (reportFilter.StartDate == null) ? new SqlParameter("StartDate", DBNull.Value) : new SqlParameter("StartDate", reportFilter.StartDate);
                var param2 = new SqlParameter("IsDailyClientReport", reportFilter.IsDailyClientReport);
                var param = new[] { param1, param2 };
                // The positional order in the EXEC text must match the procedure's parameter
                // order.
                return ExecuteStoredProcedure<ERS_T01ExportReportModel>("EXEC [JALRINEX_SP_GetERS_T01ExportReport] @StartDate,@IsDailyClientReport", param).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
