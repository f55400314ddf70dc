/*
 * Declares saving a CreditDecisionModel that takes the caller's IUnitOfWork alongside the model.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICreditDecisionRepository : IRepository<CreditDecision, int>
    {
        void Save(CreditDecisionModel creditDecision, IUnitOfWork uow);
    }    
}
