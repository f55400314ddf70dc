/*
 * Int-keyed NonFactored repository that adds save and a full list. It also has a name check that
 * pairs an id with the reason code name and returns a bool.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface INonFactoredRepository :IRepository<NonFactored, int>
    {
         void Save(NonFactored nonFactored);

        IEnumerable<NonFactored> GetNonFactoredList();

        bool GetNonFactoredByName(int id, string reasonCodeName);
    }
}
