/*
 * Returns the general-ledger trial balance rows from one stored procedure, passing the current
 * time as the only parameter.
 */
using System;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class GLTrialBalanceReportRepository : EntityFrameworkRepository<Transaction, int>, IGLTrialBalanceReportRepository
    {
        public DbContext Entities { get; set; }

        // constructor used at the time of Dependancy Injection
        public GLTrialBalanceReportRepository ()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Gets the gl trial balance list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<GLTrialBalanceReportListModel> GetGLTrialBalanceReport()
        {
            try
            {
                // DateTimeOffset.Now takes the server's local time with its offset, so the result
                // depends on when the call runs, and no caller input can change the date.
                var param = new SqlParameter("DATE", DateTimeOffset.Now);
                var DBparameters = new[] { param };
                // ToList reads the rows before returning, so errors are raised inside this try
                // block.
                return ExecuteStoredProcedure<GLTrialBalanceReportListModel>("EXEC [JALRINEX_SP_GetGLTrialBalance] @DATE", DBparameters).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
