/*
 * Extends the generic int-keyed IRepository for AccountExecutive with a save, a list projected to
 * AccountExecutiveModel, and a boolean lookup that takes two ints.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;
using System.Runtime;

namespace JALRINEX.Repository
{
    public interface IAccountExecutiveRepository : IRepository<AccountExecutive, int>
    {
        void Save(AccountExecutive AccountExecutive);
        IEnumerable<AccountExecutiveModel> GetAccountExecutiveList();
        bool GetUserByID(int id, int userId);
    }
}
