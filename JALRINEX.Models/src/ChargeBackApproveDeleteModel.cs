/*
 * Carries a batch of selected charge backs, with the acting user id and the active and approved
 * flags to apply to them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ChargeBackApproveDeleteModel
    {
        public List<ChargeBackApprovalSelectedListModel> selectedChargeBacks { get; set; }
        public int UserId { get; set; }
        public bool IsActive { get; set; }
        public bool IsApproved { get; set; }
    }
}
