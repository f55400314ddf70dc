/*
 * Holds one client row on a final-approval screen. It pairs summary values (names, credit limit,
 * advance rate, request date, approval type, status, AE) with full pricing, client setup, sub loan
 * and document models. The constructor creates all four nested models, so a new instance can be
 * bound or rendered without null checks. Its nested ClientPricingModel also starts with
 * AccrualFees set to true. Three separate ids tie the row to the client, its client setup and its
 * sub loan setup.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class FinalApprovalModel 
    {
        public FinalApprovalModel()
        {
            ClientPricing = new ClientPricingModel();
            MasterClientSetUp = new MasterClientSetupModel();
            ApprovalDocument = new DocumentModel();
            SubLoanSetup = new SubLoanSetupModel();
        }
        public int Id { get; set; }

        public int ClientId { get; set; }

        public int ClientSetupId { get; set; }

        public int SubLoanSetupId { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Client Type")]
        public string ClientType { get; set; }

        [DisplayName("Loan Type")]
        public string LoanType { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Credit Limit")]
        public decimal? CreditLimit { get; set; }

        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }

        [DisplayName("Date Requested")]
        public DateTimeOffset? DateRequested { get; set; }

        [DisplayName("Approval Type")]
        public string ApprovalType { get; set; }

        public string Status { get; set; }

        [DisplayName("AE")]
        public string AccountExecutive { get; set; }

        public ClientPricingModel ClientPricing { get; set; }

        public MasterClientSetupModel MasterClientSetUp { get; set; }

        public SubLoanSetupModel SubLoanSetup { get; set; }

        public DocumentModel ApprovalDocument { get; set; }
    }
}
