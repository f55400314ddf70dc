/*
 * Declares saving a CreditLineModel into storage typed over CreditLineChange records.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICreditLineRepository : IRepository<CreditLineChange, int>
    {
        void Save(CreditLineModel creditLineChanges);
    }    
}
