using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for screens; each instance owns its own JALRINEX context and shares it with the
    /// base class through DbContext.
    /// </summary>
    public class ScreenRepository : EntityFrameworkRepository<Screen, long>, IScreenRepository
    {
        public DbContext Entities { get; set; }

        public ScreenRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Lists the screens whose audit-trail flag equals IsAudit, sorted by name, with the screen
        /// id as text for the value.
        /// </summary>
        public IEnumerable<BaseLookup> getAuditScreenLookUp(bool IsAudit)
        {
            return Entities.Set<Screen>().Where(a => a.IsAuditTrail == IsAudit).Select(a => new BaseLookup { text = a.ScreenName, value = (a.Id).ToString().Trim() }).OrderBy(x => x.text);
        }
    }
}
