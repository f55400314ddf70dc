/*
 * Pairs on-account cash approvals with non-factored cash approvals for one approval view. Both
 * sequences are null until assigned.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientOnAccountCashApproveLiteModel
    {
        public IEnumerable<OnAccountCashApprovalModel> OnAccountCashApproval { get; set; }

        public IEnumerable<NonFactoredCashApprovalModel> GetNonFactorCashApproval { get; set; }
    }
}
