namespace JALRINEX.Models
{
    /// <summary>
    /// One row of the participant sub-loan list procedure (JALRINEX_SP_GetParticipantSubloanList),
    /// filtered by loan type and client type.
    /// </summary>
    public class ParticipantListModel
    {
        public int LoanTypeValue { get; set; }
        public int clientTypeId { get; set; }

        // Participant list and clients-of-a-participant rows (ParticipantRepository.GetParticipantList,
        // GetClientforParticipant).
        public int Id { get; set; }
        public string ParticipantName { get; set; }
        public string ParticipantDBA { get; set; }
        public string ParticipantCode { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Website { get; set; }
        public bool IsActive { get; set; }
        public string Status { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public int SubLoanSetupId { get; set; }
        public string SubLoanNo { get; set; }
        public string ParticipantLoanNo { get; set; }
        public string LoanType { get; set; }
    }
}
