/*
 * Declares source maintenance: save one SourceModel, list all sources as models, and list them as
 * BaseLookup entries.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ISource
    {
        ResponseModel Save(SourceModel Source);
        IEnumerable<SourceModel> GetSourceList();
        IEnumerable<BaseLookup> GetSourceListForLookup();
    }
}
