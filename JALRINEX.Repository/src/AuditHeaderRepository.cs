/*
 * Lists the audit headers for a screen as a lookup of entity names keyed by header Id as a string,
 * sorted by name. It runs over a context each repository instance creates for itself, and the
 * query executes when enumerated.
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
    public class AuditHeaderRepository : EntityFrameworkRepository<AuditHeader, int>, IAuditHeaderRepository
    {

        public DbContext Entities { get; set; }

        public AuditHeaderRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<BaseLookup> getAuditHeaderLookUp(int screenId)
        {
            return Entities.Set<AuditHeader>().Where(a => a.ScreenId == screenId).Select(a => new BaseLookup { text = a.EntityName, value = (a.Id).ToString().Trim() }).OrderBy(x => x.text);
        }
    }
}
