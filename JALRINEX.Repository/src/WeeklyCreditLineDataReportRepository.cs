/*
 * Runs the weekly credit-line stored procedure, which takes no parameters, and returns its rows
 * fully loaded as WeeklyCreditLineDataModel.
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

    public class WeeklyCreditLineDataReportRepository : EntityFrameworkRepository<CustomerDetail, int>, IWeeklyCreditLineDataReportRepository
    {
        public DbContext Entities { get; set; }


        #region Constructor
        public WeeklyCreditLineDataReportRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        public IEnumerable<WeeklyCreditLineDataModel> GetWeeklyCreditLineDataReport()
        {

            try
            {
                // ToList makes the procedure run inside the try block; the catch below only
                // rethrows with the original stack trace.
                return ExecuteStoredProcedure<WeeklyCreditLineDataModel>("EXEC [JALRINEX_SP_GetCreditLineData]").ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
