/*
 * Int-keyed WorkFlowTransaction repository with two saves, one of which also takes an array of
 * client ids. keepcontext defaults to false in both.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IWorkFlowTransactionRepository : IRepository<WorkFlowTransaction, int>
    {
        void Save(WorkFlowTransaction workFlow, bool keepcontext = false);

        void Save(WorkFlowTransaction workFlow, int[] clientIds, bool keepcontext = false);
    }
}
