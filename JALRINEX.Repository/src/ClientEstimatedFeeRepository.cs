/*
 * Recalculates client estimated fees by calling a stored procedure on the entity context with
 * today's date at midnight.
 */
using JALRINEX.Models;
using System.Data.Entity;
using System;

namespace JALRINEX.Repository
{
    public class ClientEstimatedFeeRepository : EntityFrameworkRepository<ClientEstimatedFee, int>, IClientEstimatedFeeRepository
    {
        public DbContext Entities { get; set; }

        public ClientEstimatedFeeRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Returns 1 once the procedure call finishes; any exception reaches the caller.
        /// </summary>
        public int UpdateClientEstimatedFee()
        {
            try
            {
                ((JALRINEXEntities)Entities).JALRINEX_Sp_InsertClientEstimatedFee(DateTime.Now.Date);
                return 1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
