/*
 * Int-keyed SubLoanSetup repository for the sub-loans and master loans of clients. It saves a
 * sub-loan with its eligibility criteria, or a master loan, and it approves and deletes sub-loans
 * through ApprovalModel. Sub-loans can be looked up by client id, client number or participant. It
 * also yields sub-loan and participant numbers, reads a setup's type id, and checks a setup
 * against a client. A workflow repository is a settable property.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ISubLoanSetupRepository : IRepository<SubLoanSetup, int>
    {
        IWorkFlowTransactionRepository WorkFlowRepository { get; set; }

        /// <summary>
        /// This redeclares GetById with the same signature that IRepository already has for an int
        /// key, so it hides the inherited member. In an implementing class, one public GetById(int)
        /// satisfies both declarations.
        /// </summary>
        SubLoanSetup GetById(int id);
        int Save(SubLoanSetup subLoan, EligiblityCriteria eligiblityModel);
        int SaveMasterLoan(SubLoanSetup subLoan);

        IEnumerable<SubLoanSetup> GetSubLoanSetupList();

        SubLoanSetup GetSubLoanSetupByClient(int clientId);

        string GetParticipantNo(int clientId);

        string ApproveSubLoan(ApprovalModel model);

        ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan);

        IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientId);

        IEnumerable<BaseLookup> GetSubLoanforClientbyNo(string clientNo);

        void DeleteSubLoan(ApprovalModel model);

        void DeleteSubLoanbyClient(ApprovalModel model);

        ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId);

        string GetSubLoanNo(int clientId, int subLoanTypeId, int subLoanSetupId);

        IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId);

        IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId);

        int GetSubLoanSetupTypeId(int subloanSetupId);

        ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo);

        bool IsSubloanValid(int subloanSetupId, int clientId);
    }
}
