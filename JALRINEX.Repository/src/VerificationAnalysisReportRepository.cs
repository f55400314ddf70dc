/*
 * Runs the verification analysis stored procedure with the current time as its date parameter and
 * returns the rows as a fully loaded list.
 */
namespace JALRINEX.Repository
{
    #region NameSpaces

    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    #endregion

    public class VerificationAnalysisReportRepository : EntityFrameworkRepository<Transaction, int>, IVerificationAnalysisReportRepository
    {
        public DbContext Entities { get; set; }


        #region Constructor
        public VerificationAnalysisReportRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        public IEnumerable<VerificationAnalysisReportListModel> GetVerificationAnalysisReport()
        {

            try
            {
                // The SqlParameter name "DATE" has to match @DATE in the EXEC text; the value is
                // the moment of the call.
                var asOfDate = new SqlParameter("DATE", DateTimeOffset.Now);
          
                // ToList makes the procedure run and its rows load here, inside the try block,
                // instead of later when the caller enumerates.
                return ExecuteStoredProcedure<VerificationAnalysisReportListModel>("EXEC [JALRINEX_SP_GetVerificationAnalysisReport] @DATE", asOfDate).ToList();
            }
            catch (Exception)
            {
                // throw without an argument rethrows the same exception with its original stack
                // trace.
                throw;
            }
        }

    }
}
