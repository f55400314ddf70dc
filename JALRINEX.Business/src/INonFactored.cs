/*
 * Declares non-factored maintenance: saving a model, listing all entries, and returning them as
 * BaseLookup entries.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface INonFactored
    {
        ResponseModel Save(NonFactoredModel NonFactored);

        IEnumerable<NonFactoredModel> GetNonFactoredList();

        IEnumerable<BaseLookup> GetNonFactoredListForLookup();
    }
}
