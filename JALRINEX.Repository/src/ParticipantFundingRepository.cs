/*
 * Saves and soft-deletes participant funding rows through the Entity Framework base repository,
 * using the Entities context created in the constructor. Save wraps the insert-or-update in a
 * serializable TransactionScopeUnitOfWork around a UnitOfWork. DeleteParticipantFunding uses only
 * the UnitOfWork and returns 1 on success or -1 on any exception.
 */
#region Namespaces

using JALRINEX.Models;
using System.Linq;
using System;
using System.Data.SqlClient;
using AutoMapper;

#endregion

namespace JALRINEX.Repository
{
    public partial class ParticipantFundingRepository : EntityFrameworkRepository<ParticipantFunding, int>, IParticipantFundingRepository
    {
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }
        #region Properties
        public System.Data.Entity.DbContext Entities { get; set; }

        #endregion Properties
        #region Constructors

        public ParticipantFundingRepository()
        {
            this.Entities = new JALRINEXEntities();
            base.DbContext = this.Entities;
        }

        #endregion Constructors
        #region Public Methods

        /// <summary>
        /// A positive Id means update; any other Id inserts the model as a new row.
        /// </summary>
        public void Save(JALRINEX.Models.ParticipantFunding model)
        {
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {

                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                {


                    if (model.Id > 0)
                    {
                        base.Update(model);
                    }
                    else
                    {
                        base.Create(model);
                    }

                    unitOfWork.SaveChanges();
                }

                transactionUnitOfWork.SaveChanges();
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Takes the same ClientFundDeleteModel as client funding deletion. Each selected Id that
        /// matches an active row is marked inactive and stamped with the deleting user and time,
        /// and all changes are saved together after the loop. Ids with no active match are skipped.
        /// </summary>
        public int DeleteParticipantFunding(JALRINEX.Models.ClientFundDeleteModel clientFundDelete)
        {
            int returnVal = 0;
            try
            {

                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                {
                    for (int i = 0; i < clientFundDelete.SelectedRecords.Count; i++)
                    {
                        int? clientfundId = clientFundDelete.SelectedRecords[i].Id;

                        var clientFunding = this.Entities.Set<ParticipantFunding>().Where(clnt => clnt.IsActive == true && clnt.Id == clientfundId).FirstOrDefault();
                        if (clientFunding != null)
                        {
                            clientFunding.IsActive = false;
                            clientFunding.CreatedBy = clientFundDelete.UserId;
                            clientFunding.CreatedOn = System.DateTimeOffset.Now;
                            base.Update(clientFunding);
                        }
                    }
                    unitOfWork.SaveChanges();
                    returnVal = 1;
                }
                return returnVal;
            }
            catch (Exception ex)
            {
                // The exception detail is dropped, and the caller only sees -1.
                return -1;
            }
        }
    }
}
