using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Transactions;


namespace JALRINEX.Repository
{
    /// <summary>
    /// Class that contains the methods to handle EF operations related to SubLoanSetup
    /// </summary>
    public class SubLoanSetupRepository : EntityFrameworkRepository<SubLoanSetup, int>, ISubLoanSetupRepository
    {
        /// <summary>
        /// The entities.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// Get eligiblity Repository
        /// </summary>
        public IEligibilityCriteriaRepository EligibilityRepository { get; set; }

        /// <summary>
        /// Get Workflow Repository
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubLoanSetupRepository" /> class.
        /// </summary>
        public SubLoanSetupRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Saves the specified sub loan.
        /// </summary>
        /// <param name="subLoan">The sub loan.</param>
        /// <param name="eligiblityModel">The eligiblity model.</param>
        /// <returns></returns>
        public int Save(SubLoanSetup subLoan, EligiblityCriteria eligiblityModel)
        {
            // Everything below runs inside one serializable transaction scope, so the sub-loan
            // row, its eligibility criteria and the workflow entry are committed together or not
            // at all.
            using (IUnitOfWork transactionScopeUnitOfWork = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                // Captured before saving because Create assigns the new key to subLoan.Id, and the
                // workflow entry further down must only be added for a sub-loan that was new on
                // entry.
                var subLoanSetupId = subLoan.Id;
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    if (subLoan.Id > 0)
                    {
                        Update(subLoan, true);
                    }
                    else
                    {
                        Create(subLoan);
                    }
                    // Saving here makes a newly created sub-loan's generated Id available, which
                    // the eligibility criteria and the workflow entry both reference.
                    unitOfWork.SaveChanges();
                }
                if (eligiblityModel != null)
                {
                    EligibilityRepository = new EligiblityCriteriaRepository();
                    // Links the criteria to the saved sub-loan; for a new sub-loan this Id is only
                    // known after the save above.
                    eligiblityModel.EligiblityForId = subLoan.Id;
                    EligibilityRepository.SaveEligiblityCriteria(eligiblityModel);
                }

                if (subLoanSetupId == 0)
                {
                    // WorkFlowRuleId.Value throws when the rule is null, so a new sub-loan must
                    // arrive with a workflow rule set.
                    WorkFlowRepository.Save(new WorkFlowTransaction
                    {
                        WorkFlowRuleId = subLoan.WorkFlowRuleId.Value,
                        WorkFlowId = (int)WorkFlowIdentity.Loan,
                        WorkFlowForId = subLoan.Id,
                        WorkFlowDate = DateTimeOffset.Now,
                        CreatedBy = subLoan.CreatedBy,
                        CreatedOn = DateTimeOffset.Now
                    }, false);
                }
                // Nothing is committed until this call; an exception before it leaves the
                // sub-loan, criteria and workflow entry all unsaved.
                transactionScopeUnitOfWork.SaveChanges();

                return subLoan.Id;
            }
        }

        /// <summary>
        /// Saves the master loan.
        /// </summary>
        /// <param name="subLoan">The sub loan.</param>
        /// <returns></returns>
        public int SaveMasterLoan(SubLoanSetup subLoan)
        {
            // Only the first master loan found for the client is used; with none, the passed
            // sub-loan is created as that client's master loan.
            var masterLoan = Entities.Set<SubLoanSetup>().Where(loan => loan.IsMasterLoan == true && loan.ClientId == subLoan.ClientId).FirstOrDefault();
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                if (masterLoan != null)
                {
                    masterLoan.SubLoanNo = subLoan.SubLoanNo;
                    masterLoan.SubLoanType = subLoan.SubLoanType;
                    masterLoan.CreatedBy = subLoan.CreatedBy;
                    // CreatedBy and CreatedOn are overwritten on each save, so they show the last
                    // change, not the original creation.
                    masterLoan.CreatedOn = DateTimeOffset.Now;
                    Update(masterLoan, false);
                }
                else
                {
                    Create(subLoan);
                }
                unitOfWork.SaveChanges();
            }
            // When an existing master loan was updated, this is still the passed object's Id
            // rather than the master loan's Id.
            return subLoan.Id;
        }

        /// <summary>
        /// Gets the sub loan setup list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SubLoanSetup> GetSubLoanSetupList()
        {
            return Get();
        }

        /// <summary>
        /// Gets the by client.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <returns></returns>
        public SubLoanSetup GetSubLoanSetupByClient(int clientId)
        {
            var data = Entities.Set<SubLoanSetup>().Where(x => x.ClientId == clientId).FirstOrDefault();
            return data;
        }

        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public SubLoanSetup GetById(int id)
        {
            return base.GetById(id);
        }


        public string GetParticipantNo(int clientId)
        {
            // FirstOrDefault yields null for an unknown client, and ToString on null then throws.
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientId.Equals(clientId)).Select(clientSetup => clientSetup.ClientNo).FirstOrDefault().ToString();
        }

        public ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan)
        {
            // The Union adds the client's active master or non-master rows whatever their workflow
            // status; Distinct drops rows already returned by the first query.
            var subLoanSetupList = Get().Where(x => x.ClientId == clientId && x.IsActive && x.SubLoanType != (int)SubLoanTypeEnum.ParticipantLoan && x.WorkFlowRuleId.GetValueOrDefault() == (int)WorkflowRuleEnum.Active).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo }).Union(
                Get().Where(x => x.ClientId == clientId && x.IsActive && x.IsMasterLoan == isMasterLoan).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo })).Distinct().ToList();
            var clientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).Select(x => x.ClientNo).FirstOrDefault();

            ClientMaintenanceClientLookupModel subLoanLookupModel = new ClientMaintenanceClientLookupModel()
            {
                ClientNo = !string.IsNullOrEmpty(clientNo) ? clientNo.Substring(0, 8) : "",
                LookupList = subLoanSetupList.OrderBy(x => x.text)
            };
            return subLoanLookupModel;
        }

        public IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientId)
        {
            // Participant loans are included here, unlike GetSubLoanforClient, and master loans
            // are listed only while active.
            return Get().Where(x => x.ClientId == clientId && x.IsActive && x.WorkFlowRuleId.GetValueOrDefault() == (int)WorkflowRuleEnum.Active).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo }).Union(
                Get().Where(x => x.ClientId == clientId && x.IsActive && x.IsMasterLoan).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo })).OrderBy(x => x.text).ToList();
        }

        public void DeleteSubLoan(ApprovalModel model)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var subLoanSetup = Entities.Set<SubLoanSetup>()
                      .Where(subLoan => model.SubLoanIds.Contains(subLoan.Id));
                // Each matching row is soft-deleted by clearing IsActive; no row is removed, and
                // an empty id list changes nothing.
                foreach (var soshubLoanSetup in subLoanSetup)
                {
                    soshubLoanSetup.IsActive = false;
                    soshubLoanSetup.CreatedBy = model.CreatedBy;
                    soshubLoanSetup.CreatedOn = DateTimeOffset.Now;
                    Update(soshubLoanSetup, true);
                }

                unitOfWork.SaveChanges();
            }
        }

        public void DeleteSubLoanbyClient(ApprovalModel model)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var subLoanSetup = Entities.Set<SubLoanSetup>()
                      .Where(subLoan => model.Ids.Contains(subLoan.ClientId));
                foreach (var soshubLoanSetup in subLoanSetup)
                {
                    soshubLoanSetup.IsActive = false;
                    soshubLoanSetup.CreatedBy = model.CreatedBy;
                    soshubLoanSetup.CreatedOn = DateTimeOffset.Now;
                    Update(soshubLoanSetup, true);
                }

                unitOfWork.SaveChanges();
            }
        }

        public ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId)
        {
            // Only active participant loans on an active workflow rule for this participant and
            // client are returned, sorted by sub-loan number.
            var subLoanSetupList = Entities.Set<SubLoanSetup>().Where(x => x.IsActive == true).Where(subLoan => subLoan.ClientId == clientId && subLoan.IsActive == true && subLoan.WorkFlowRuleId == (int)WorkflowRuleEnum.Active
            && subLoan.ParticipantId == participantId && subLoan.SubLoanType == (int)SubLoanTypeEnum.ParticipantLoan)
                           .Select(subLoan => new BaseLookup
                           {
                               value = (SqlFunctions.StringConvert((decimal?)subLoan.Id)).Trim(),
                               subloan = subLoan.SubLoanNo
                           });

            // Throws when the client has no MasterClientSetup row or its number is shorter than 8
            // characters.
            var clientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).FirstOrDefault().ClientNo.Substring(0, 8);

            ClientMaintenanceClientLookupModel subLoanLookupModel = new ClientMaintenanceClientLookupModel();

            subLoanLookupModel.ClientNo = clientNo;
            subLoanLookupModel.LookupList = subLoanSetupList.OrderBy(x => x.subloan);

            return subLoanLookupModel;
        }

        public string GetSubLoanNo(int clientId, int subLoanTypeId, int subLoanSetupId)
        {
            if (subLoanTypeId != (int)SubLoanTypeEnum.ParticipantLoan)
            {
                // The highest existing number is taken across the client's sub-loans of this type
                // and the part of the client number from position 9 on, for a matching master loan
                // type; longer numbers rank above shorter ones, so "10" ranks above "9".
                var subLoanNoMax = Get().Where(x => x.SubLoanType == subLoanTypeId && x.ClientId == clientId)
                                        .Select(y => y.SubLoanNo)
                                        .Union(Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId && x.MasterLoanType == subLoanTypeId)
                                        .Select(y => y.ClientNo.Substring(9))).OrderByDescending(s => s.Length).ThenByDescending(s => s).FirstOrDefault();
                return subLoanNoMax;
            }
            else
            {
                // Participant loans are numbered per parent sub-loan type, longest number first;
                // with no matching rows the result is null.
                var subLoanNoMax = Get().Where(x => x.SubLoanType == subLoanTypeId && x.ClientId == clientId && x.ParticipantLoanTypeId == subLoanSetupId).Select(y => y.SubLoanNo).OrderByDescending(s => s.Length).ThenByDescending(s => s).FirstOrDefault();
                return subLoanNoMax;
            }

        }

        public IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId)
        {
            // The OrderBy calls inside the Union are overridden by the final sort on text.
            var subloandata = Get().Where(x => x.ClientId == clientId && x.SubLoanType != (int)SubLoanTypeEnum.ParticipantLoan).Where(x => x.WorkFlowRuleId.GetValueOrDefault() == (int)WorkflowRuleEnum.Active && x.IsActive == true).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo }).OrderBy(x => x.subloan).Union(Get().Where(x => x.ClientId == clientId && x.IsMasterLoan).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo }).OrderBy(x => x.subloan));
            return subloandata.OrderBy(x => x.text);
        }

        public IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId)
        {
            return Get().Where(x => x.ClientId == clientId && x.SubLoanType != (int)SubLoanTypeEnum.ParticipantLoan).Where(x => x.WorkFlowRuleId.GetValueOrDefault() == (int)WorkflowRuleEnum.Active && x.IsActive == true).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo }).Union(Get().Where(x => x.ClientId == clientId && x.IsMasterLoan).Select(y => new BaseLookup { text = y.SubLoanNo, value = y.Id.ToString(), subloan = y.SubLoanNo })).OrderBy(x => x.text);
        }

        /// <summary>
        /// Gets the sub loan setup type identifier.
        /// </summary>
        /// <param name="subloanSetupId">The subloan setup identifier.</param>
        /// <returns></returns>
        public int GetSubLoanSetupTypeId(int subloanSetupId)
        {
            // Throws when no sub-loan has this Id.
            return Entities.Set<SubLoanSetup>().Where(x => x.Id == subloanSetupId).FirstOrDefault().SubLoanType;
        }

        /// <summary>
        /// Gets the master loan nofor client.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <returns></returns>
        public int GetMasterLoanNoforClient(int clientId)
        {
            // Returns 0 when the client has no active master loan.
            return Entities.Set<SubLoanSetup>().Where(x => x.ClientId == clientId && x.IsMasterLoan == true && x.IsActive == true).Select(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Determines whether [is subloan valid] [the specified subloan setup identifier].
        /// </summary>
        /// <param name="subloanSetupId">The subloan setup identifier.</param>
        /// <param name="clientId">The client identifier.</param>
        /// <returns></returns>
        public bool IsSubloanValid(int subloanSetupId, int clientId)
        {
            return Entities.Set<SubLoanSetup>().Any(x => x.ClientId == clientId && x.Id == subloanSetupId);
        }

        /// <summary>
        /// Final approval of the sub-loans in model.SubLoanIds: each becomes active on the
        /// workflow with today's approval date, and one loan workflow transaction is written per
        /// sub-loan, all in one serializable scope. Returns the message shown to the approver.
        /// </summary>
        public string ApproveSubLoan(ApprovalModel model)
        {
            using (IUnitOfWork transactionScopeUnitOfWork = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
                {
                    foreach (var subLoan in Entities.Set<SubLoanSetup>().Where(x => model.SubLoanIds.Contains(x.Id)).ToList())
                    {
                        subLoan.WorkFlowRuleId = (int)WorkflowRuleEnum.Active;
                        subLoan.ApprovedDate = DateTimeOffset.Now;
                        subLoan.ModifiedBy = model.CreatedBy;
                        subLoan.ModifiedOn = DateTimeOffset.Now;
                        Update(subLoan, true);
                    }
                    unitOfWork.SaveChanges();
                }
                WorkFlowRepository.Save(new WorkFlowTransaction
                {
                    WorkFlowRuleId = (int)WorkflowRuleEnum.Active,
                    WorkFlowId = (int)WorkFlowIdentity.Loan,
                    WorkFlowDate = DateTimeOffset.Now,
                    CreatedBy = model.CreatedBy,
                    CreatedOn = DateTimeOffset.Now
                }, model.SubLoanIds);
                transactionScopeUnitOfWork.SaveChanges();
            }
            return "SubLoan(s) Approved Successfully";
        }

        /// <summary>
        /// Sub-loan lookup of the client whose client number starts with clientNo (the 8-character
        /// number shown on screen); the same list as GetAllSubLoanforClient, empty when no client
        /// has that number.
        /// </summary>
        public IEnumerable<BaseLookup> GetSubLoanforClientbyNo(string clientNo)
        {
            return GetAllSubLoanforClient(GetClientIdbyNo(clientNo));
        }

        /// <summary>
        /// The client-maintenance sub-loan lookup (with the master loan) of the client whose
        /// client number starts with clientNo, as GetSubLoanforClient gives it.
        /// </summary>
        public ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo)
        {
            return GetSubLoanforClient(GetClientIdbyNo(clientNo), true);
        }

        /// <summary>
        /// Client id of the master client setup whose number starts with clientNo; 0 when none.
        /// </summary>
        private int GetClientIdbyNo(string clientNo)
        {
            if (string.IsNullOrWhiteSpace(clientNo))
            {
                return 0;
            }
            var number = clientNo.Trim();
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientNo.StartsWith(number)).Select(x => x.ClientId).FirstOrDefault();
        }
    }
}
