using System.Collections.Generic;


namespace JALRINEX.Models
{
    public class FundingApprovalModel
    {
        public IEnumerable<ClientFundingApprovalModel> ClientFundingApprovalI { get; set; }
        public IEnumerable<ClientFundingApprovalModel> ClientFundingApprovalII { get; set; }
        public IEnumerable<ParticipantFundingApprovalModel> ParticipantFundingApprovalI { get; set; }
        public IEnumerable<ParticipantFundingApprovalModel> ParticipantFundingApprovalII { get; set; }
    }
}
