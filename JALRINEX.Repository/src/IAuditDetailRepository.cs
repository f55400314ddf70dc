/*
 * Read contract for AuditDetail rows selected by an audit header id: all details, a lookup list of
 * them, or only those that match one property name.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IAuditDetailRepository
    {
        IEnumerable<AuditDetail> getAuditDetail(int auditHeaderId);

        IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheardId);

        IEnumerable<AuditDetail> getAuditProperty(int auditHeaderId, string property);
    }
}
