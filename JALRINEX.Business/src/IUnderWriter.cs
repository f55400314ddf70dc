/*
 * Declares underwriter maintenance: save one UnderWriterModel, list all underwriters as models,
 * and list them as BaseLookup entries.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
   public interface IUnderWriter
    {
        ResponseModel Save(UnderWriterModel UnderWriter);
        IEnumerable<UnderWriterModel> GetUnderWriterList();
        IEnumerable<BaseLookup> GetUnderWriterLookup();
    }
}
