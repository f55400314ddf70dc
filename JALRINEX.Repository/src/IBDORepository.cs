/*
 * Extends the int-keyed IRepository for BDO with a save, a full list and a GridParameters-shaped
 * list of BDOModel, a lookup by source id, and a boolean name check scoped by id and source id.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IBDORepository : IRepository<BDO, int>
    {
        void Save(BDO BDO);
        IEnumerable<BDOModel> GetBDOList();
        IEnumerable<BDO> GetBDObySourceId(int sourceId);
        bool GetBODbyName(int id, int sourceId, string name);

        IEnumerable<BDOModel> GetBDOListGrid(GridParameters gridparam);
    }
}
