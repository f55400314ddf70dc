namespace JALRINEX.Models
{
    /// <summary>
    /// Participant information for one participant and sub-loan. No member of it is read by this
    /// code.
    /// </summary>
    public class ParticipantInformationModel
    {
        // Filled by ParticipantRepository.GetDetailById.
        public int participantId { get; set; }
        public string ParticipantName { get; set; }
        public string ParticipantCode { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int SubLoanSetupId { get; set; }
        public string SubLoanNo { get; set; }
        public string ParticipantLoanNo { get; set; }
        public string LoanType { get; set; }
        public System.DateTimeOffset? ContractDate { get; set; }
        public System.DateTimeOffset? MaturityDate { get; set; }
    }
}
