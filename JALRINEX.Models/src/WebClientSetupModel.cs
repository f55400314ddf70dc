/*
 * Groups the client status, interest statement and loan ledger report models for one client id.
 * The constructor creates all three, so views can read them without null checks.
 */
namespace JALRINEX.Models
{
    public class WebClientSetupModel : BaseModel
    {
        public WebClientSetupModel()
        {
            this.ClientStatus = new ClientStatusSetupModel();
            this.ClientInterestStatement = new ClientInterestStatementModel();
            this.LoanLedgerReport = new LoanLedgerReportModel();
        }

        public int ClientId { get; set; }
        public ClientStatusSetupModel ClientStatus { get; set; }
        public ClientInterestStatementModel ClientInterestStatement { get; set; }
        public LoanLedgerReportModel LoanLedgerReport { get; set; }
    }
}
