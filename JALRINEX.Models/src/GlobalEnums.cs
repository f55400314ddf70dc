using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Container for the shared enums. The nested enums are referenced as GlobalEnums.X, or through
    /// "using static" as UserInfo does.
    /// </summary>
    public class GlobalEnums
    {
        public GlobalEnums()
            : base()
        {
        }

        #region Enums

        /// <summary>
        /// Numbers are the identity of each value; 12 and 13 are unused, so ClientWriteOff must
        /// stay 14.
        /// </summary>
        public enum AdjustmentType : int
        {
            FeeAdjustment = 1,
            ReturnCheck = 2,
            CashApplication = 3,
            FundingAdjustment = 4,
            Interest = 5,
            FactoringCommission = 6,
            AverageInvoiceSurcharge = 7,
            CollateralManagementFee = 8,
            CustomerSurcharge = 9,
            Deduction = 10,
            LedgerDebtPayment = 11,
            ClientWriteOff = 14,
            ClientCashCredit = 15
        }

        public enum AdvancRateFeeType : int
        {
            [Description("Daily")]
            Daily = 1,
            [Description("Monthly")]
            Monthly = 2,
            [Description("Annually")]
            Annually = 3
        }

        /// <summary>
        /// Private, so only code inside GlobalEnums can use it; other files go through State or
        /// WorkFlowRule.
        /// </summary>
        private enum ApprovalStage : int
        {
            Unknown = 0,
            Phase1 = 1,
            Phase2 = 2,
            Phase3 = 3,
            FinalApproval = 4
        }

        /// <summary>
        /// The values match DocumentType.InvoiceDocument (10) and CreditMemoDocument (11), so one
        /// number can serve both enums.
        /// </summary>
        public enum AssignmentDocType : int
        {
            [Description("Invoice")]
            I = 10,
            [Description("Credit Memo")]
            C = 11
        }

        public enum AuditHeader : int
        {
            Pricing = 1,
            SubLoan_Client = 2,
            SubLoan_Participant = 3,
            System_Maintenance = 4,
            MasterClientSetup = 5,
            Administration_Terms = 6,
            IneligibleSetAside = 7,
            Eligiblity_Criteria = 8,
            CustomerSetup = 10,
            CustomerCreditInsurance = 11,
            CustomerClientCreditInsurance = 12,
            FinalApproval = 13
        }

        /// <summary>
        /// The audit trail repository's names for the AuditHeader rows above: each stands for the header
        /// whose saved entity carries the id its branch reads (ClientId, CustomerId, CustomerClientId,
        /// EligiblityForId, or none).
        /// </summary>
        public enum AuditHeaderId : int
        {
            CompensationInformation = 1,
            LoanInformation = 2,
            FileUploadCredit = 3,
            PricingData = 4,
            MasterSetup = 5,
            BillingData = 6,
            FileUploadInHouse = 7,
            EscrowInformation = 8,
            LoanExceptionRecords = 10,
            SubLoanSetup = 11,
            LoanPurchasePrice = 12,
            ClientApproval = 13
        }

        public enum AuditTrailActions : int
        {
            [Description("Insert")]
            Insert = 1,
            [Description("Update")]
            Update = 2,
        }

        public enum BankRelationshipType : int
        {
            Client = 1,
            Participant = 2
        }

        public enum BatchType : int
        {
            CreditDecision = 1,
            CreditLineChanges = 2,
            VerifiedInvoice = 3,
        }

        public enum BorrowingvsNonBorrowing : int
        {
            [Description("Borrowing Clients")]
            BorrowingClient = 1,
            [Description("Non-Borrowing Clients")]
            NonBorrowingClient = 0
        }

        public enum CashType : int
        {
            Unapplied = 1,
            NonFactored = 2,
            ABLCash = 3,
        }

        /// <summary>
        /// This enum holds a threshold, not a state. Cast it to int to compare:
        /// (int)InvoiceAmountLimit is 5000.
        /// </summary>
        public enum ChargeBackApproval : int
        {
            InvoiceAmountLimit = 5000,
        }

        public enum ChargeBackType : int
        {
            [Description("Dilutive")]
            Dilutive = 1,
            [Description("Non-Dilutive")]
            NonDilutive = 2
        }

        /// <summary>
        /// The two unnumbered members follow Wire/ACH implicitly, so WireContingentLiability is 3
        /// and ACHContingentLiability is 4. Inserting a member above them shifts both.
        /// </summary>
        public enum ClientMaintenanceFeeType : int
        {
            [Description("Wire")]
            Wire = 1,
            [Description("ACH")]
            ACH = 2,
            [Description("Wire/Contingent Liability")]
            WireContingentLiability,
            [Description("ACH/Contingent Liability")]
            ACHContingentLiability,
            [Description("Check")]
            Check = 5,
        }

        public enum ClientMaintenanceType : int
        {
            [Description("Funding")]
            Funding = 1,
            [Description("Cash Application")]
            CashApplication = 2,
            [Description("Non-Factored Invoice")]
            NonFactoredInvoice = 3,
            [Description("Charge Back Dilutive")]
            ChargeBackDilutive = 4,
            [Description("Charge Back Non-Dilutive")]
            ChargeBackNonDilutive = 5,
            [Description("Eligibility")]
            Eligibility = 6,
            [Description("Loan Adjustment")]
            LoanAdjustment = 7,
            [Description("Transfer")]
            Transfer = 8,
            [Description("Write off")]
            Writeoff = 9,
            [Description("Collateral Adjustment")]
            CollateralAdjustment = 10,
            [Description("On Account Cash")]
            OnAccountCash = 11,
            [Description("Contingent Liability")]
            ContingentLiability = 12,
            [Description("TermChange")]
            TermChange = 13,
            [Description("Maturity Payment")]
            MaturityPayment = 14,
            [Description("Estimated Fee")]
            ClientEstimatedFee = 15
        }

        /// <summary>
        /// Compared with a sub-loan's SubLoanType, so the number is a loan type id; it follows the
        /// SubLoanType numbers.
        /// </summary>
        public enum ClientSummaryTypes : int
        {
            CADV = 11
        }

        public enum CollateralMngmtFeeType : int
        {
            [Description("Flat Fee")]
            FlatFee = 1,
            [Description("Sales")]
            Sales = 2,
            [Description("Average AR")]
            AverageAR = 3
        }

        public enum CollectionDaysType : int
        {
            [Description("Business Days")]
            BusinessDays = 1,
            [Description("Calendar Days")]
            CalendarDays = 2,
        }

        /// <summary>
        /// ClientContacts and BusinessOwners are matched by name (ToString), not by number.
        /// </summary>
        public enum ContactType : int
        {
            Owner = 1,
            NonOwner = 2,
            ClientContacts = 3,
            BusinessOwners = 4
        }

        /// <summary>
        /// The values are not in order and are not sequential; keep each number exactly as written.
        /// </summary>
        public enum CreditCode : int
        {
            SUB = 83,
            Y38 = 79,
            Y21 = 62
        }

        public enum CustomerMatchedType : int
        {
            CompletelyNew = 1,
            PartialMatch = 2,
            ExistingwithRelationship = 3,
            ExistingwithoutRelationship = 4
        }

        /// <summary>
        /// International is 0, so an unset CustomerType defaults to International.
        /// </summary>
        public enum CustomerType : int
        {
            [Description("Domestic")]
            Domestic = 1,
            [Description("International")]
            International = 0
        }

        /// <summary>
        /// 9 and 17 are unused; the gaps must be kept so the existing numbers keep their meaning.
        /// </summary>
        public enum DocumentType : int
        {
            [Description("Client Documents")]
            ClientDocument = 1,
            [Description("Participant Documents")]
            ParticipantDocument = 2,
            [Description("Client Approval Documents")]
            ApprovalDocument = 3,
            [Description("Client Corporate Documents")]
            CorporateDocument = 4,
            [Description("Client Bank Relationship  Documents")]
            ClientBankRelationshipDocument = 5,
            [Description("Participant Bank Relationship Documents")]
            ParticipantBankRelationshipDocument = 6,
            [Description("Driver License Documents")]
            DriverLicense = 7,
            [Description("Assignment Documents")]
            AssignmentDocument = 8,
            [Description("Invoice Documents")]
            InvoiceDocument = 10,
            [Description("Credit Memo Documents")]
            CreditMemoDocument = 11,
            [Description("Customer Documents")]
            CustomerDocument = 12,
            [Description("Cash Documents")]
            CashDocument = 13,
            [Description("Participant Cash Documents")]
            ParticipantCashDocument = 14,
            [Description("OnAccount Cash Documents")]
            OnAccountCashDocumnet = 15,
            [Description("Contingent Liability  Documents")]
            ContingentLiabilityDocument = 16,
            [Description("Maturity Payment Document")]
            MaturityPaymentDocument = 18
        }

        /// <summary>
        /// Ineligible is 0, so default(Eligibility) reads as Ineligible.
        /// </summary>
        public enum Eligibility : int
        {
            [Description("Eligible")]
            Eligible = 1,
            [Description("Ineligible")]
            Ineligible = 0
        }

        public enum EligibilityCriteriaFor : int
        {
            MasterClient = 1,
            SubLoan = 2
        }

        public enum EligibilityCriteriaType : int
        {
            [Description("Due Date")]
            DueDate = 0,
            [Description("Invoice Date")]
            InvoiceDate = 1
        }

        public enum GeneralOrderStatus : int
        {
            [Description("Pending")]
            Pending = 1,
            [Description("Approved")]
            Approved = 2,
            [Description("Declined")]
            Declined = 3,
            [Description("Cancelled")]
            Cancelled = 4,
            [Description("Ready To Send To IXRERIA")]
            ReadyToSendToIXRERIA = 5
        }

        /// <summary>
        /// The Description text differs from the member name; lists show the description.
        /// </summary>
        public enum GroupCode : int
        {
            [Description("Pre ZALVOLOR")]
            Recourse = 1,
            [Description("ZALVOLOR")]
            NonRecourse = 0
        }

        public enum IneligibleReasonCode : int
        {
            [Description("Cross Age")]
            CrossAge = 1,
            [Description("Days Ineligible")]
            DaysIneligible = 2,
            [Description("Customer Concentration")]
            CustomerConcentration = 3,
            [Description("Concentration Limit")]
            ConcentrationLimit = 4,
            [Description("Customer Credit Limit")]
            CustomerCreditLimit = 5
        }

        /// <summary>
        /// The value itself is the day-count basis, 360 or 365, so it can be used directly as a
        /// divisor.
        /// </summary>
        public enum InterestCalcDays : int
        {
            [Description("360")]
            DueDate = 360,
            [Description("365")]
            InvoiceDate = 365
        }

        public enum InterestRateType : int
        {
            [Description("None")]
            None = 0,
            [Description("+ Prime")]
            Prime = 1,
            [Description("+ Libor")]
            Libor = 2
        }

        public enum InvoicePaymentType : int
        {
            Cash_Equal = 1,
            Cash_Discount = 2,
            Cash_ShortPay = 3,
            OnAcc_Equal = 4,
            OnAcc_Discount = 5,
            OnAcc_ShortPay = 6
        }

        /// <summary>
        /// The loan type id left out of a loan type lookup: a master loan cannot be a participation
        /// (SubLoanType.Participation), while a sub-loan may be of any type (0 matches no id).
        /// </summary>
        public enum LoanTypeCategory : int
        {
            Loan = 0,
            Master = 5
        }

        public enum MailSendOptions : int
        {
            Unknown = 0,
            PreApproval = 1,
            CreditLimit = 2,
            InvoiceDetails = 3,
            /// <summary>
            /// LoginCredentials jumps to 20, apart from the numbers in sequence.
            /// </summary>
            LoginCredentials = 20
        }

        public enum MasterClientType : int
        {
            [Description("All")]
            All = 1,
            [Description("Master Client")]
            MasterClient = 2,
            [Description("Sub-loan")]
            SubLoan = 3
        }

        public enum MinimumInterestFeeType : int
        {
            [Description("Monthly")]
            Monthly = 1,
            [Description("Quarterly")]
            Quarterly = 2,
            [Description("Semi-Annually")]
            Semi_Annually = 3,
            [Description("Annually")]
            Annually = 4
        }

        public enum ModuleType : int
        {
            Unknown = 0,
            FastAR = 1,
            VGTCash = 2,
            JALRINEX = 3,
        }

        /// <summary>
        /// The numbers match DateTime.Month, from 1 to 12.
        /// </summary>
        public enum Month : int
        {
            January = 1,
            February = 2,
            March = 3,
            April = 4,
            May = 5,
            June = 6,
            July = 7,
            August = 8,
            September = 9,
            October = 10,
            November = 11,
            December = 12,
        }

        public enum NOAType : int
        {
            [Description("Not Sent")]
            NotSent = 1,
            [Description("Incomplete")]
            Incomplete = 2,
            [Description("Completed")]
            Completed = 3
        }

        public enum NotesType : int
        {
            Assignment = 1,
            ClientCash = 2,
            OnAccountCash = 3,
        }

        /// <summary>
        /// Several values are derived from others: NotEqual = 0 + 35 = 35, LessThan = 35 - 15 = 20,
        /// LessThanOrEqual = 35 - 14 = 21, GreaterThan = 20 - 5 = 15, GreaterThanOrEqual = 16,
        /// Equals = LessThanOrEqual - 8 = 13.
        /// Changing one base value moves every value that depends on it.
        /// </summary>
        public enum OperatorComparer : int
        {
            Contains = 0,
            StartsWith = 1,
            EndsWith = 2,
            Equals = (LessThanOrEqual - 8),
            GreaterThan = (LessThan - 5),
            GreaterThanOrEqual = (GreaterThan + 1),
            LessThan = (NotEqual - 15),
            LessThanOrEqual = (NotEqual - 14),
            NotEqual = (Contains + 35)
        }

        public enum OrderSentToIXRERIA : int
        {
            DoNotSendToIXRERIA = 1,
            SendToIXRERIA = 2,
            AlreadySent = 3,
            RecievedResponse = 4,
            ModifyAdjustedLimit = 5
        }

        public enum ParticipantMaintenance_FeeType : int
        {
            [Description("Wire/ACH Fee")]
            Wire = 1,
            [Description("Interest Adjustment")]
            InterestAdjustment = 2,
            [Description("Other Fee")]
            OtherFee = 3
        }

        public enum ParticipantPaymentType : int
        {
            [Description("Settlement")]
            Settlement = 1,
            [Description("Interest Payment")]
            InterestPayment = 2
        }

        public enum Participant_MaintenanceTypes : int
        {
            [Description("Funding")]
            Funding = 1,
            [Description("Cash Application")]
            CashApplication = 2,
            [Description("Loan Adjustment")]
            LoanAdjustment = 3,
            [Description("Transfer")]
            Transfer = 4
        }

        /// <summary>
        /// The value order interleaves ranges and "above" buckets, so a higher number does not
        /// always mean older.
        /// </summary>
        public enum PastDueList : int
        {
            [Description("1-30")]
            Days_1_30 = 1,
            [Description("30+")]
            Days_Above30 = 2,
            [Description("31-60")]
            Days_31_60 = 3,
            [Description("60+")]
            Days_Above60 = 4,
            [Description("61-90")]
            Days_61_90 = 5,
            [Description("90+")]
            Days_Above90 = 6,
            [Description("91-120")]
            Days_91_120 = 7,
            [Description("120+")]
            Days_Above120 = 8
        }

        public enum PaymentType : int
        {
            Cash = 1,
            ShortPay = 2,
            OnAccountCash = 3,
            OnAccShortPay = 4,
            MaturityPayment = 5,
        }

        public enum PaymentType_ParticipantCash : int
        {
            [Description("Wire")]
            Wire = 1,
            [Description("ACH")]
            ACH = 2,
            [Description("Check")]
            Check = 3
        }

        /// <summary>
        /// Numbers are fixed codes, not positions, so declaration order carries no meaning.
        /// </summary>
        public enum ReasonCode : int
        {
            H99 = 31,
            H03 = 29,
            A01 = 1,
            H00 = 26,
            D01 = 7,
            D02 = 8,
            D04 = 10,
            TOC = 41,
            SUCCESSFUL = 42,
            PENDING = 43,
            REJECTED = 44,
            DECLINED = 45,
            INELIGIBLE = 46,
            PENDING_FOR_CREDIT = 47,
            NO_CREDIT_LINE = 48,
            BillingCollection = 49,
            ModifiedAdjustedLimit = 50
        }

        public enum ReceivedFrom : int
        {
            Client = 1,
            Customer = 2,
            Other = 3
        }

        /// <summary>
        /// NonRecourse is 0, so an unset value is NonRecourse.
        /// </summary>
        public enum Recourse : int
        {
            [Description("Recourse")]
            Recourse = 1,
            [Description(" Non-Recourse")]
            NonRecourse = 0
        }

        public enum RefactorCustomerType : int
        {
            [Description("Retail 765L")]
            Retail = 1,
            [Description("Wholesale 766L")]
            Wholesale = 2,
            [Description("Export 899E")]
            Export = 3,
            [Description("Customer")]
            Customer = 4
        }

        public enum SettelmentType : int
        {
            [Description("Weekly")]
            Weekly = 1,
            [Description("Bi-Weekly")]
            Bi_Weekly = 2,
            [Description("Monthly")]
            Monthly = 3,
            [Description("Semi-Monthly")]
            Semi_Monthly = 4,
            [Description("Quarterly")]
            Quarterly = 5,
            [Description("Semi-Annually")]
            Semi_Annually = 6,
            [Description("Annually")]
            Annually = 7,
            [Description("Only Once")]
            Only_Once = 8
        }

        public enum State : int
        {
            Phase1 = 1,
            Phase2 = 2,
            Phase3 = 3
        }

        /// <summary>
        /// InActive is 0, so an unset Status reads as inactive.
        /// </summary>
        public enum Status : int
        {
            [Description("Active")]
            Active = 1,
            [Description(" InActive")]
            InActive = 0
        }

        public enum SubLoanType : int
        {
            Receivable = 1,
            Inventory = 2,
            Equipment = 3,
            RealEstate = 4,
            Participation = 5,
            ARBulk = 6,
            Other = 7,
            Collateral = 8,
            Reserve = 9,
            ApprovedTrade = 10
        }

        /// <summary>
        /// The DateType of a sub-loan date row.
        /// </summary>
        public enum SubLoanDateType : int
        {
            Settelment = 1,
            InterestDue = 2
        }

        public enum Suffix : int
        {
            Jr = 0,
            Sr = 1,
            II = 2,
            III = 3,
            IV = 4,
            V = 5
        }

        public enum TransactionSubType : int
        {
            Receivable = 1,
            Inventory = 2,
            Equipment = 3,
            Real_Estate = 4,
            Participation = 5,
            Other = 6,
            EXport = 7,
            On_Account_Cash = 8,
            Non_Factored = 9,
            ClientCashUnApplied = 10,
            ClientCashABLCash = 11
        }

        /// <summary>
        /// Result status of a save, as ResponseModel.Status carries it: 1 success, 0 failure.
        /// </summary>
        public enum TransactionStatus : int
        {
            Failed = 0,
            Success = 1
        }

        public enum TransactionType : int
        {
            Assignment = 1,
            ClientFunding = 2,
            CashApplication = 3,
            Buy_OD = 4,
            CollateralAdjustment = 5,
            LoanAdjustment = 6,
            OnAccountCash = 7,
            ClientTransfer = 8,
            ParticipantFunding = 9,
            ChargeBackDilutive = 10,
            ChargeBackNonDilutive = 11,
            ParticipantCashApplication = 12,
            ParticipantLoanAdjustment = 13,
            ParticipantTransfer = 14,
            ContingentLiability = 15,
            MaturityPayment = 16,
            ShortPay = 17
        }

        public enum UserType : int
        {
            User = 1,
            Client = 2,
            AutoProcess = 3
        }

        /// <summary>
        /// Level1 is 0, one below its label number.
        /// </summary>
        public enum Verification : int
        {
            [Description("Level 1")]
            Level1 = 0,
            [Description("Level 2")]
            Level2 = 1,
            [Description("Level 3")]
            Level3 = 2
        }

        public enum VerificationStatus : int
        {
            [Description("Code 4 Payment Promised")]
            PaymentPromised = 4,
            [Description("Code 5 Check in the mail")]
            Checkinthemail = 5,
            [Description("Code 51 Invoice Recv’d and in process")]
            InvoiceRecvdandinprocess = 51,
            [Description("Code 77 Verified – Paid")]
            VerifiedPaid = 77,
            [Description("Code 78 Verified in Full")]
            VerifiedinFull = 78,
            [Description("Code 79 Verified Partial")]
            VerifiedPartial = 79,
            [Description("Code 80 Unable to verify – NEGATIVE")]
            UnabletoverifyNegative = 80,
            [Description("Code 81 Debtor not responsive")]
            Debtornotresponsive = 81
        }

        public enum ViewModelState : int
        {
            Unchanged = 0,
            Added = 1,
            Modified = 2,
            Deleted = 3
        }

        /// <summary>
        /// Sunday is 1 here but 0 in System.DayOfWeek; a direct cast between them shifts by one
        /// day.
        /// </summary>
        public enum WeekDays : int
        {
            Sunday = 1,
            Monday = 2,
            Tuesday = 3,
            Wednesday = 4,
            Thursday = 5,
            Friday = 6,
            Saturday = 7
        }

        public enum WorkFlow : int
        {
            Client = 1,
            Customer = 2,
            BankRelationship = 3,
            SubLoanSetup = 4,
            Assignment = 5,
            Funding = 6,
            ClientTransfer = 7,
            ParticipantFunding = 8,
            Client_ChargeBack = 9,
            ContingentLiability = 10
        }

        /// <summary>
        /// Declared out of numeric order, with 4, 9 and 11 unused. Compare by value, never by
        /// position.
        /// </summary>
        public enum WorkFlowRule : int
        {
            Phase1 = 1,
            Phase2 = 2,
            Phase3 = 3,
            ClientApproved = 7,
            BankRelationshipPending = 5,
            BankRelationshipApproved = 6,
            SubLoanPending = 8,
            SubLoanApproved = 10,
            AssignmentPendingReview = 12,
            AssignmentPendingFinalApproval = 13,
            AssignmentPendingVerification = 14,
            AssignmentVerificationComplete = 15,
            AssignmentApproved = 16,
            FundingPhase1 = 17,
            FundingPhase2 = 18,
            FundingFinalPhase = 19,
            PendingClientTransferApproval = 20,
            ClientTransferApproved = 21,
            ParticipantFundingPhase1 = 22,
            ParticipantFundingPhase2 = 23,
            ParticipantFundingFinalPhase = 24,
            ClientChargeBackPhase1 = 25,
            ClientChargeBackPhase2 = 26,
            ClientChargeBackFinalPhase = 27,
            ContingentNew = 28,
            ContingentFunding1stApproval = 29,
            ContingentFunding2ndApproval = 30,
            ContingentFundingApproved = 31,
            ContingentReleaseAndCloseInitiated = 32,
            ContingentReleaseAndCloseApproved = 33

        }
        #endregion
    }
}
