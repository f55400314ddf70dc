/*
 * Exports audit trail details by turning a search model into named SQL parameters and running the
 * export stored procedure on the instance's own JALRINEX context. The rows come back inside a
 * ResultModel under a single dictionary key.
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
    /// <seealso cref="IAuditTrailExportRepository" />
    public class AuditTrailExportRepository : EntityFrameworkRepository<AuditTrail, int>, IAuditTrailExportRepository
    {
        # region public properties

        public DbContext Entities { get; set; }

        #endregion

        #region constructor
        public AuditTrailExportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        #region public methods

        public ResultModel GetAuditTrailList(AuditTrailModel search)
        {
            SqlParameter screenId = new SqlParameter("ScreenId", search.ScreenId);
            SqlParameter clientId = new SqlParameter("ClientId", search.ClientId);
            SqlParameter auditHeaderId = new SqlParameter("AuditHeaderId", search.AuditHeaderId);
            SqlParameter auditDetailId = new SqlParameter("AuditDetailId", search.AuditDetailId);
            SqlParameter userId = new SqlParameter("UserId", search.UserId);
            // A SqlParameter whose value is null counts as not supplied, so a missing date is sent
            // as DBNull.Value to pass SQL NULL instead.
            SqlParameter startDate = search.StartDate.HasValue ? new SqlParameter("StartDate", search.StartDate) : new SqlParameter("StartDate", DBNull.Value);
            SqlParameter endDate = search.EndDate.HasValue ? new SqlParameter("EndDate", search.EndDate) : new SqlParameter("EndDate", DBNull.Value);
            // When no sort is given, rows come back ordered by Id descending.
            SqlParameter sortBy = new SqlParameter("SortBy", search.SortBy==null? "Id desc" : search.SortBy);
            // The array follows the placeholder order in the EXEC text, starting with SortBy.
            object[] parameters = {
                                 sortBy,screenId,clientId,auditHeaderId,auditDetailId,userId,startDate,endDate};

            // ToList reads every row now, before the result is returned.
            var resultResponse = ExecuteStoredProcedure<AuditDetailExportModel>(
                                    @"EXEC [JALRINEX_SP_ExportAuditTrailDetails]  @SortBy,@ScreenId, @ClientId, @AuditHeaderId, @AuditDetailId, @UserId, @StartDate, @EndDate",
                                     parameters).ToList();
 
            ResultModel result = new ResultModel();
            result.Datas = new Dictionary<string, IEnumerable<object>>();
            // Callers read the rows back through the key "AuditDetailList".
            result.Datas.Add("AuditDetailList", resultResponse);
            return result;
        }

        #endregion


    }
}
