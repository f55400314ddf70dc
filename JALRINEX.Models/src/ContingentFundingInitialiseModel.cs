/*
 * Carries the ids that link a client, a contingent item, a maintenance record and a subloan setup,
 * together with a liability amount and notes.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ContingentFundingInitialiseModel
    {
        public int ClientId { get; set; }
        public int ContingentId { get; set; }
        public int MaintenanceId { get; set; }
        public int SubloanSetupId { get; set; }
        public decimal LiabilityAmount { get; set; }
        public string Notes { get; set; }
    }
}
