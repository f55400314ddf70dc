/*
 * Declares one query that turns an AuditTrailModel search into a ResultModel.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IAuditTrailExportRepository
    {
        ResultModel GetAuditTrailList(AuditTrailModel search);
    }
}
