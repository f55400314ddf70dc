using AutoMapper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of ZALVOLOR report repository
    /// </summary>
    public class ZALVOLORReportRepository : EntityFrameworkRepository<Transaction, int>, IRBCReportRepository
    {
        #region Fields

          public DbContext Entities { get; set; }

        #endregion Fields


        #region constructors

          public ZALVOLORReportRepository()
        {
            this.Entities = new JALRINEXEntities();

            this.DbContext = this.Entities;
        }

        #endregion constructors

        #region Methods

        /// <summary>
        /// Returns the report by calling a stored procedure with the current date and time as its
        /// only parameter, over a context created in the constructor, and maps the rows to
        /// ZALVOLORReportListModel.
        /// </summary>
        public IEnumerable<ZALVOLORReportListModel> GetZALVOLORReport()
        {
            try
	        {
                // DateTimeOffset.Now is read per call and passed as @DATE; ToList then runs the
                // procedure and reads all rows before the method returns.
                System.Data.SqlClient.SqlParameter sqlparam = new System.Data.SqlClient.SqlParameter("DATE", DateTimeOffset.Now);
                return this.ExecuteStoredProcedure<ZALVOLORReportListModel>("EXEC [JALRINEX_SP_GetZALVOLORReport] @DATE",sqlparam).ToList();
	        }
	        catch (Exception)
	        {
                throw;
	        }
        }


        #endregion Methods
    }
}
