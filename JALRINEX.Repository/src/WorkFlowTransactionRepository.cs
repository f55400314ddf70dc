namespace JALRINEX.Repository
{
    #region Namespaces
    using JALRINEX.Models;
    using System.Data.Entity;
    using System.Data.SqlClient;
    #endregion

    public class WorkFlowTransactionRepository : EntityFrameworkRepository<WorkFlowTransaction, int>, IWorkFlowTransactionRepository
    {
        #region Properties
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public WorkFlowTransactionRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        #region Save
        /// <summary>
        /// save the workflow transaction info.
        /// </summary>
        /// <param name="workFlow">The workflow transaction information.</param>
        /// <param name="keepcontext">Flag for keeping the data context.</param>
        public void Save(WorkFlowTransaction workFlow, bool keepcontext = false)
        {
            // keepcontext is passed to the unit of work, so a caller can keep using this context
            // after the save.
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, keepcontext))
            {
                // An Id above 0 means an existing row to update; 0 or a negative Id inserts a new
                // one.
                if (workFlow.Id > 0)
                {
                    base.Update(workFlow);
                }
                else
                {
                    base.Create(workFlow);
                }

                unitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Inserts one transaction per client id, copying the rule, workflow, date and creator
        /// fields from the passed template; the template itself is never saved. keepcontext is
        /// passed to this unit of work.
        /// </summary>
        public void Save(WorkFlowTransaction workFlow, int[] clientIds, bool keepcontext = false)
        {
           
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, keepcontext))
            {
                foreach (var id in clientIds)
                {

                    // The template variable is replaced by each new copy, but the copied fields
                    // are the same every time, so each client still gets the template's values.
                    workFlow=new WorkFlowTransaction(){
                        WorkFlowRuleId = workFlow.WorkFlowRuleId,
                        WorkFlowId = workFlow.WorkFlowId,
                        WorkFlowForId=id,
                        WorkFlowDate = workFlow.WorkFlowDate,
                        CreatedBy = workFlow.CreatedBy,
                        CreatedOn = workFlow.CreatedOn
                    };
                    base.Create(workFlow);

                }
                // All the copies are saved together in one SaveChanges; an empty id array saves
                // nothing.
                unitOfWork.SaveChanges();
            }
        }

        #endregion
    }
}
