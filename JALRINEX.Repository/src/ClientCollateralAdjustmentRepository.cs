/*
 * Reads a client's beginning collateral adjustment amount for one sub-loan setup from a stored
 * procedure.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    public class ClientCollateralAdjustmentRepository : EntityFrameworkRepository<ClientCollateralAdjustment, int>, IClientCollateralAdjustmentRepository
    {
        public DbContext Entities { get; set; }
        public ClientCollateralAdjustmentRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        
        public decimal GetBeginningCollateralAdjustment(int clientId, int subloanId)
        {
            SqlParameter p1 = new SqlParameter("ClientId", clientId);
            SqlParameter p2 = new SqlParameter("Subloansetupid", subloanId);
            object[] paramArray = { p1, p2 };
            // The parameter names match the @ClientId and @Subloansetupid placeholders. When the
            // procedure returns no value, FirstOrDefault yields 0.
            return this.ExecuteStoredProcedure<decimal>("EXEC JALRINEX_SP_GetBeginningCollateralAdjustmentAmount @ClientId, @Subloansetupid", paramArray).FirstOrDefault();
        }
    }
}
