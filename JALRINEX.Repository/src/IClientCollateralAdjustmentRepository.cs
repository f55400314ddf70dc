/*
 * Extends the int-keyed IRepository for ClientCollateralAdjustment with a read of the decimal
 * beginning adjustment for one client and sub-loan.
 */
using JALRINEX.Common;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientCollateralAdjustmentRepository
        : IRepository<ClientCollateralAdjustment, int>
    {
        decimal GetBeginningCollateralAdjustment(int ClientId, int SubloanId);
    }
}
