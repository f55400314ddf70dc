/*
 * Returns a screen lookup list selected by an audit flag.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IScreenRepository
    {
        IEnumerable<BaseLookup> getAuditScreenLookUp(bool IsAudit);
    }
}
