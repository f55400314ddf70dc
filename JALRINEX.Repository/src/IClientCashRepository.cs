/*
 * Extends the int-keyed IRepository for ClientCash with one update of on-account cash from a
 * ClientCashLiteModel.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IClientCashRepository : IRepository<ClientCash, int>
    {
        void UpdateOnAccountCash(ClientCashLiteModel cashModel);
    }
}
