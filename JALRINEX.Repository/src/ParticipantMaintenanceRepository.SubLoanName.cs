using JALRINEX.Models;
using System.Linq;

namespace JALRINEX.Repository
{
    public partial class ParticipantMaintenanceRepository
    {
        /// <summary>
        /// Participant loan number and loan type name of the participant's active sub-loan at the
        /// client; null when no such sub-loan exists.
        /// </summary>
        public ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId)
        {
            return (from subLoan in this.Entities.Set<SubLoanSetup>()
                    join loanType in this.Entities.Set<LoanType>() on subLoan.ParticipantLoanTypeId equals (int?)loanType.Id into loanTypes
                    from loanType in loanTypes.DefaultIfEmpty()
                    where subLoan.Id == subLoanId && subLoan.ClientId == clientId && subLoan.ParticipantId == participantId && subLoan.IsActive == true
                    select new ParticipantSubLoanNameModel { ParticipantNo = subLoan.ParticipantLoanNo, SubLoanName = loanType.Type }).FirstOrDefault();
        }
    }
}
