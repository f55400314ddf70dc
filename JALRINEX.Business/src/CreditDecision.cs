/*
 * Passes credit decision saves straight to its repository, along with the caller's unit of work,
 * so the save joins whatever else that unit groups.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;

    public class CreditDecisionBusiness : BaseBusiness, ICreditDecision
    {
        public ICreditDecisionRepository Repository { get; set; }

        public CreditDecisionBusiness(ICreditDecisionRepository repository)
        {
            Repository = repository;
        }

        public void Save(CreditDecisionModel creditDecision, IUnitOfWork uow)
        {
            Repository.Save(creditDecision, uow);
        }
    }
}
