/*
 * Extends the int-keyed IRepository for ChargeBackCodes with a save, a full list, and a boolean
 * check by id and an optional name.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IChargeBackCodeRepository : IRepository<ChargeBackCodes, int>
    {
        void Save(ChargeBackCodes chargeBackCode);
        IEnumerable<ChargeBackCodes> GetChargeBackCodeList();
        bool GetChargeBackCodeByNameOrId(int id, string Name = "");
    }
}
