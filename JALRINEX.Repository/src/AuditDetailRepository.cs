/*
 * Reads the audit detail rows recorded under one audit header in three forms: a name-sorted lookup
 * of property names keyed by Id strings, the full set, or the rows for a single property. Each
 * repository creates its own context. All three queries are deferred and run only when the caller
 * enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using JALRINEX.Models;
using JALRINEX.Common;
using System.Data.SqlClient;
using AutoMapper;
using System.Data.Entity.SqlServer;

namespace JALRINEX.Repository
{
    public class AuditDetailRepository : EntityFrameworkRepository<AuditDetail, int>, IAuditDetailRepository
    {

        public DbContext Entities { get; set; }

        public AuditDetailRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheardId)
        {
            return Entities.Set<AuditDetail>().Where(a => a.AuditHeaderId == auditheardId).Select(a => new BaseLookup { text = a.PropertyName, value = (a.Id).ToString().Trim() }).OrderBy(x => x.text);
        }

        public IEnumerable<AuditDetail> getAuditDetail(int auditHeaderId)
        {
            return Entities.Set<AuditDetail>().Where(auditdetail => auditdetail.AuditHeaderId == auditHeaderId);
        }

        public IEnumerable<AuditDetail> getAuditProperty(int auditHeaderId, string property)
        {

            // Both names are trimmed before comparing, so stored names with padding still match.
            return Entities.Set<AuditDetail>().Where(auditdetail => auditdetail.AuditHeaderId == auditHeaderId
                && auditdetail.PropertyName.Trim() == property.Trim());

        }
        }
}
