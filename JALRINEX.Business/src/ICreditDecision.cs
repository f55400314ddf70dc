/*
 * Declares one save that takes a caller-supplied unit of work from the aliased repository
 * namespace.
 */
using JALRINEX.Models;
using s=JALRINEX.Repository;
using JALRINEX.Common;
using System.Transactions;

namespace JALRINEX.Business
{
    public interface ICreditDecision
    {    
        void Save(CreditDecisionModel creditDecision, s.IUnitOfWork uow);
    }
}
