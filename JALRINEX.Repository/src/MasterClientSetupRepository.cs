using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for the master client setup; each instance owns its own JALRINEX context and
    /// shares it with the base class through DbContext.
    /// </summary>
    public class MasterClientSetupRepository : EntityFrameworkRepository<MasterClientSetup, int>, IMasterClientSetupRepository
    {
        public DbContext Entities { get; set; }

        public ISubLoanSetupRepository SubLoanSetupRepository { get; set; }

        public MasterClientSetupRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public int Save(MasterClientSetup MasterClientSetupDetail)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // A positive Id means the row already exists and is updated; zero or negative
                // means a new row is created.
                if (MasterClientSetupDetail.Id > 0)
                {
                    this.Update(MasterClientSetupDetail, true);
                }
                else
                {
                    this.Create(MasterClientSetupDetail);
                }
                unitOfWork.SaveChanges();
            }
            // The client's master loan (the sub-loan assignments post to) follows the setup: its
            // number is the client number and its type the master loan type.
            if (SubLoanSetupRepository != null)
            {
                SubLoanSetupRepository.SaveMasterLoan(new SubLoanSetup
                {
                    ClientId = MasterClientSetupDetail.ClientId,
                    SubLoanNo = MasterClientSetupDetail.ClientNo,
                    SubLoanType = MasterClientSetupDetail.MasterLoanType.GetValueOrDefault((int)GlobalEnums.SubLoanType.Receivable),
                    AdvanceRate = MasterClientSetupDetail.AdvanceRate,
                    LineCreditLimit = MasterClientSetupDetail.ClientCreditLimit,
                    ContractDate = MasterClientSetupDetail.ContractDate,
                    MaturityDate = MasterClientSetupDetail.MaturityDate,
                    ParticipantId = 0,
                    IsMasterLoan = true,
                    IsActive = true,
                    CreatedBy = MasterClientSetupDetail.CreatedBy.GetValueOrDefault(),
                    CreatedOn = System.DateTimeOffset.Now
                });
            }
            return MasterClientSetupDetail.Id;
        }

        /// <summary>
        /// Null when the client has no setup.
        /// </summary>
        public MasterClientSetup GetMasterClientSetupByClientId(int clientId)
        {
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).FirstOrDefault();
        }

        public string GetClientNoforId(int ClientId)
        {
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientId == ClientId).Select(x => x.ClientNo).FirstOrDefault();
        }

        /// <summary>
        /// Returns 0 when no setup has this client number.
        /// </summary>
        public int GetClientIdforNo(string ClientNo)
        {
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientNo == ClientNo).Select(x => x.ClientId).FirstOrDefault();
        }

        /// <summary>
        /// Stores the ineligible set-aside as the setup's Ineligibility value.
        /// </summary>
        public void UpdateMasterClientSetup(decimal? ineligibleSetAside, int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var setup = Entities.Set<MasterClientSetup>().Where(x => x.Id == id).FirstOrDefault();
                if (setup != null)
                {
                    setup.Ineligibility = ineligibleSetAside;
                    this.Update(setup, false);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// The client's short-pay rule, a percentage of the invoice amount; 0 when none is set.
        /// </summary>
        public decimal GetShortPayPercentage(int clientId)
        {
            return Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).Select(x => x.ShortPayRule).FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// The client number ("ClientNo") and the id of the client's active master loan
        /// ("LoanNo", "0" when there is none).
        /// </summary>
        public Dictionary<string, string> GetClientDetailforId(int clientId)
        {
            var loanNo = Entities.Set<SubLoanSetup>().Where(x => x.ClientId == clientId && x.IsMasterLoan == true && x.IsActive == true).Select(x => x.Id).FirstOrDefault();
            return new Dictionary<string, string>
            {
                { "ClientNo", GetClientNoforId(clientId) },
                { "LoanNo", loanNo.ToString() }
            };
        }
    }
}
