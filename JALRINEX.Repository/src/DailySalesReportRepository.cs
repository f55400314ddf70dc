/*
 * Fetches the daily sales report by running one stored procedure with the current time as its
 * date, on a JALRINEX context that the instance creates for the base repository.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Common;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class DailySalesReportRepository : EntityFrameworkRepository<Transaction, int>, IDailySalesReportRepository
    {
        #region public properties
        public DbContext Entities { get; set; }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DailySalesReportRepository" /> class.
        /// </summary>
        public DailySalesReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        #region public methods
        public IEnumerable<DailySalesReportListModel> GetDailySalesReport()
        {
            try
            {
                // DateTimeOffset.Now carries the server's local offset, so the procedure gets the
                // time as seen where this code runs.
                SqlParameter date = new SqlParameter("DATE", DateTimeOffset.Now);

                object[] parameters = {
                                 date
                             };
                var resultResponse = ExecuteStoredProcedure<DailySalesReportListModel>(
                                        @"EXEC [JALRINEX_SP_GetDailySalesReport] @DATE",
                                         parameters).ToList();

                // ToList has already read every row, so failures surface inside the try and are
                // rethrown unchanged.
                return resultResponse;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
