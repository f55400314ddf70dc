/*
 * Pairs a sub loan name with a participant number as plain strings.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ParticipantSubLoanNameModel
    {

        public string SubLoanName { get; set; }
        public string ParticipantNo { get; set; }
    }
}
