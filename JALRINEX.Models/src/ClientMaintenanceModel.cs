/*
 * Holds one client maintenance transaction whose action is picked by MaintenanceTypeId, with one
 * sub-model for each kind of action. The constructor creates every sub-model up front, so Validate
 * and any view can read them without null checks. Attributes check the shared fields. Validate
 * then adds cross-field rules for MaintenanceTypeId 1, which reads ClientFunding, and for
 * MaintenanceTypeId 8, which reads ClientTransfer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientMaintenanceModel : BaseModel, IValidatableObject
    {
        public ClientMaintenanceModel()
        {
            ClientCash = new ClientCashModel();
            ClientFunding = new ClientFundingModel();
            // TransactionDate defaults to the current local time, and TransactionNo defaults to
            // placeholder text, so Required on both passes for an untouched form.
            TransactionDate = System.DateTimeOffset.Now;
            TransactionNo = "Auto Generated";
            CollateralAdjustment = new ClientCollateralAdjustmentModel();
            LoanAdjustment = new ClientLoanAdjustMentModel();
            InvoiceEligibility = new InvoiceEligibilityModel();
            ClientEligibility = new InvoiceBulkUpdateEligibilityModel();
            ClientTransfer = new ClientTransferModel();
            ClientChargeBack = new ClientChargeBackModel();
            ContingentLiability = new ContingentLiabilityModel();
            TermChange = new TermChangeModel();
            ClientMaturityPayment = new ClientMaturityPaymentModel();
        }
        public int Id { get; set; }

        [DisplayName("Action (CM-1)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Action")]
        public int MaintenanceTypeId { get; set; }

        [DisplayName("Client (CM-2)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Client")]
        public int ClientId { get; set; }

        [DisplayName("Date (CM-4)")]
        [Required(ErrorMessage = "Please Enter Transaction Date")]
        public System.DateTimeOffset? TransactionDate { get; set; }

        [DisplayName("Transaction No (CM-5)")]
        [Required(ErrorMessage = "Please Enter Transaction No")]
        public string TransactionNo { get; set; }

        [DisplayName("Client No (CM-9)")]
        public string ClientNo { get; set; }

        /// <summary>
        /// Range starts at 1, so the unselected value 0 fails with "Please Select Sub Loan".
        /// </summary>
        [DisplayName("Sub Loan (CM-9a)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Sub Loan")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("(CM-9b)")]
        public string LoanTypeName { get; set; }

        public ClientFundingModel ClientFunding { get; set; }
        public ClientCashModel ClientCash { get; set; }
        public ClientCollateralAdjustmentModel CollateralAdjustment { get; set; }
        public ClientLoanAdjustMentModel LoanAdjustment { get; set; }

        public InvoiceEligibilityModel InvoiceEligibility { get; set; }

        public InvoiceBulkUpdateEligibilityModel ClientEligibility { get; set; }

        public ClientTransferModel ClientTransfer { get; set; }
        public ClientChargeBackModel ClientChargeBack { get; set; }

        public TermChangeModel TermChange { get; set; }

        public ContingentLiabilityModel ContingentLiability { get; set; }
        public ClientMaturityPaymentModel ClientMaturityPayment { get; set; }
        /// <summary>
        /// Collects every rule that fires rather than stopping at the first, and returns an empty
        /// list when none apply.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            if (MaintenanceTypeId == 1)
            {
                // The notes check compares with string.Empty, so it fires for an empty string but
                // not for null, and only when AvailableAmount is above zero.
                if (ClientFunding.AvailableAmount > 0 && ClientFunding.Notes == string.Empty)
                {
                    results.Add(new ValidationResult("Please Enter Notes"));
                }

                if (ClientFunding.IsContingentType)
                {
                    // Equal amounts pass: 500 against a contingent liability of 500 is accepted,
                    // while 500.01 is flagged.
                    if (ClientFunding.FundingAmount > ClientFunding.ContingentLiabilityAmount)
                    {
                        results.Add(new ValidationResult("Funding Amount must not be greater than Contingent Liability Amount"));
                    }
                }
            }
            // All four ids must be nonzero before comparing, so an unselected id skips this rule.
            // Example: from client 5 sub loan 3 to client 5 sub loan 3 fails, but client 5 sub
            // loan 3 to client 5 sub loan 4 passes.
            if (MaintenanceTypeId == 8 && ClientId != 0 && SubLoanSetupId != 0 && ClientTransfer.ToClientId != 0 && ClientTransfer.ToSubLoanSetupId != 0 && ClientId == ClientTransfer.ToClientId && SubLoanSetupId == ClientTransfer.ToSubLoanSetupId)
            {
                results.Add(new ValidationResult("Transfer From Client (CM-2) and its Subloan (CM-9a) should not be same as To Client (CM-38) and its Subloan (CM-42a)"));
            }
            return results;
        }

    }
}
