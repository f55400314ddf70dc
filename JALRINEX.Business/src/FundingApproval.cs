/*
 * Gathers funding items awaiting approval for clients and for participants, at the first and
 * second approval stages. GetFundingApprovalList bundles all four lists into one model. It calls
 * the same two injected services that the four single-list methods forward to.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class FundingApproval : BaseBusiness, IFundingApproval
    {
        /// <summary>
        /// These two services are private properties and are set only through the constructor.
        /// </summary>
        IClientFunding ClientFunding { get; set; }
        IParticipantFunding ParticipantFunding { get; set; }
        public FundingApproval(IClientFunding clientFunding, IParticipantFunding participantFunding)
        {
            this.ClientFunding = clientFunding;
            this.ParticipantFunding = participantFunding;
        }

        public FundingApprovalModel GetFundingApprovalList()
        {
            // Each of the four lists comes from a separate call, so the model holds four
            // independent results read one after another.
            return new FundingApprovalModel
            {
                ClientFundingApprovalI = ClientFunding.GetFundingforApprovalI(),
                ClientFundingApprovalII = ClientFunding.GetFundingforApprovalII(),
                ParticipantFundingApprovalI = ParticipantFunding.GetParticipantFundingforApprovalI(),
                ParticipantFundingApprovalII = ParticipantFunding.GetParticipantFundsforApprovalII(),
            };
        }

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI()
        {
            return ClientFunding.GetFundingforApprovalI() ;
        }

        public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII()
        {
            return ClientFunding.GetFundingforApprovalII();

        }
        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI()
        {
            return ParticipantFunding.GetParticipantFundingforApprovalI();
        }
        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return ParticipantFunding.GetParticipantFundsforApprovalII();
        }
    }
}
