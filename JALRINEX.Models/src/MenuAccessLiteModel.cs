/*
 * Holds one int for each named entry of the application's navigation, all flattened into a single
 * class. The names encode a path with underscores: a bare name such as Home is a top-level entry,
 * and each further underscore adds a level, up to four segments as in
 * Create_Client_ClientInformation_Save. No property has an initializer, so a new instance, such as
 * the one AssignmentArchiveListModel's constructor builds, reads 0 everywhere until something
 * assigns values. The class has no methods and gives the numbers no meaning of its own; how a
 * value is read is left to the code that fills and checks it.
 */
namespace JALRINEX.Models
{
    /// <summary>
    /// Every member is a public auto-property, so model binding and reflection can fill or read any
    /// entry by name; renaming one changes the key it is found under, so names like
    /// Create_Client_CorparateInfo_save must stay exactly as written unless every reference changes
    /// too.
    /// </summary>
    public class MenuAccessLiteModel
    {
        /// <summary>
        /// Top-level entries with no underscore; each is the prefix of deeper names below, except
        /// TransactionReport and LoanLedgerReport, which have no deeper entries in this class.
        /// </summary>
        public int Home { get; set; }
        public int Approval { get; set; }
        public int Create { get; set; }
        public int Maintenance { get; set; }
        public int Administration { get; set; }
        public int User { get; set; }
        public int Archive { get; set; }
        public int Reports { get; set; }
        public int Audits { get; set; }
        public int ClientList { get; set; }
        public int ParticipantList { get; set; }
        public int MasterCustomerList { get; set; }
        public int ClientCustomerList { get; set; }
        public int TransactionReport { get; set; }
        public int LoanLedgerReport { get; set; }
        /// <summary>
        /// Second-level entries under Home. Their actions follow from
        /// Home_ClientApprovalPhaseI_Approve onward, while Home_ContingentLiability's actions sit
        /// further down, after the reports.
        /// </summary>
        public int Home_ClientApprovalPhaseI { get; set; }
        public int Home_ClientApprovalPhaseII { get; set; }
        public int Home_CustomerQueue { get; set; }
        public int Home_OrderHistory { get; set; }
        public int Home_PendingOrderQueue { get; set; }
        public int Home_AssignmentApproval { get; set; }
        public int Home_FundingApproval { get; set; }
        public int Home_OnAccountCash { get; set; }
        public int Home_OtherApproval { get; set; }
        public int Home_ContingentLiability { get; set; }
        /// <summary>
        /// Approval has one screen, whose Save and Delete actions appear with the other third-level
        /// entries.
        /// </summary>
        public int Approval_FinalApproval { get; set; }
        /// <summary>
        /// Second-level Create screens; Create_Client's sections reach a third and a fourth level
        /// further down.
        /// </summary>
        public int Create_Client { get; set; }
        public int Create_Participant { get; set; }
        public int Create_Customer { get; set; }
        public int Create_CustomerClientRelationship { get; set; }
        public int Create_OrderSubmission { get; set; }
        public int Create_Assignment { get; set; }
        /// <summary>
        /// Maintenance screens; their sub-screens and save actions are listed at the end of the
        /// class.
        /// </summary>
        public int Maintenance_SystemMaintenance { get; set; }
        public int Maintenance_ClientMaintenance { get; set; }
        public int Maintenance_ParticipantMaintenance { get; set; }
        public int Maintenance_RefactorMaintenance { get; set; }
        public int Maintenance_CustomerMaintenance { get; set; }
        /// <summary>
        /// Administration screens, none of which has deeper entries in this class.
        /// </summary>
        public int Administration_Source { get; set; }
        public int Administration_State { get; set; }
        public int Administration_Country { get; set; }
        public int Administration_BDO { get; set; }
        public int Administration_LoanType { get; set; }
        public int Administration_Industry { get; set; }
        public int Administration_Underwriter { get; set; }
        public int Administration_AccountExecutive { get; set; }
        public int Administration_Terms { get; set; }
        public int Administration_CreditCodes { get; set; }
        public int Administration_IneligibleCode { get; set; }
        public int Administration_NonFactoredCode { get; set; }
        public int Administration_Shipping { get; set; }
        public int Administration_ChargeBackCodes { get; set; }
        /// <summary>
        /// User, Archive, Reports and Audits screens. The User and Archive actions appear later
        /// with the other third-level names, and more Reports screens follow the participant
        /// document actions.
        /// </summary>
        public int User_CreateUser { get; set; }
        public int User_UserList { get; set; }
        public int User_ScreenAccess { get; set; }
        public int User_AdminUsers { get; set; }
        public int Archive_OrderArchive { get; set; }
        public int Archive_AssignmentArchive { get; set; }
        public int Reports_IneligibleReport { get; set; }
        public int Reports_AvailabilityReport { get; set; }
        public int Audits_AuditTrail { get; set; }
        /// <summary>
        /// Screens reached from the client list; ClientList_ClientInformation and
        /// ClientList_EditClientSetup get deeper entries, and the rest do not.
        /// </summary>
        public int ClientList_ClientInformation { get; set; }
        public int ClientList_EditClientSetup { get; set; }
        public int ClientList_ClientStatus { get; set; }
        public int ClientList_DetailAging { get; set; }
        public int ClientList_PaidInvoice { get; set; }
        public int ClientList_InterestStatement { get; set; }
        public int ClientList_Analysis { get; set; }
        public int ClientList_RiskRatingWorksheet { get; set; }
        /// <summary>
        /// Participant list screens. ParticipantInformation gets the same BankInformation and
        /// Documents branches as ClientList_ClientInformation, and EditParticipantSetup gets the
        /// SaveContact and Save pair that is also found under Create_Participant.
        /// </summary>
        public int ParticipantList_ParticipantInformation { get; set; }
        public int ParticipantList_EditParticipantSetup { get; set; }
        public int ParticipantList_ParticipantStatus { get; set; }
        public int ParticipantList_ClientParticipantSetup { get; set; }
        public int ParticipantList_InterestStatement { get; set; }
        /// <summary>
        /// Entries under MasterCustomerList and ClientCustomerList stop at the second level;
        /// CreateOrder and CreateCustomer appear under both.
        /// </summary>
        public int MasterCustomerList_CreateOrder { get; set; }
        public int MasterCustomerList_CreateCustomer { get; set; }
        public int MasterCustomerList_GotoCustomerEdit { get; set; }
        public int ClientCustomerList_CreateOrder { get; set; }
        public int ClientCustomerList_CreateCustomer { get; set; }
        public int ClientCustomerList_GotoClientCustomerEdit { get; set; }
        public int ClientCustomerList_GotoCustomerEdit { get; set; }
        public int ClientCustomerList_CreateClientCustomerRelationship { get; set; }
        /// <summary>
        /// Third-level actions on Home screens, for example Home_ClientApprovalPhaseI_Approve below
        /// Home_ClientApprovalPhaseI; Home_AssignmentApproval carries the largest set.
        /// </summary>
        public int Home_ClientApprovalPhaseI_Approve { get; set; }
        public int Home_ClientApprovalPhaseI_Delete { get; set; }
        public int Home_ClientApprovalPhaseII_Approve { get; set; }
        public int Home_ClientApprovalPhaseII_Delete { get; set; }
        public int Home_CustomerQueue_Delete { get; set; }
        public int Home_PendingOrderQueue_UpdateSelected { get; set; }
        public int Home_PendingOrderQueue_Delete { get; set; }
        public int Home_AssignmentApproval_AssignmentEntry { get; set; }
        public int Home_AssignmentApproval_ClientAging { get; set; }
        public int Home_AssignmentApproval_ViewDocuments { get; set; }
        public int Home_AssignmentApproval_Verifications { get; set; }
        public int Home_AssignmentApproval_VerificationComplete { get; set; }
        public int Home_AssignmentApproval_Approval { get; set; }
        public int Home_AssignmentApproval_Delete { get; set; }
        /// <summary>
        /// These four funding queues are themselves third-level entries, and each gets its own Save
        /// and Delete pair at the fourth level further down.
        /// </summary>
        public int Home_FundingApproval_ParticipantFundingsRequiring2ndApproval { get; set; }
        public int Home_FundingApproval_FundingsRequiring2ndApproval { get; set; }
        public int Home_FundingApproval_ParticipantApprovedWiresACHstobesent { get; set; }
        public int Home_FundingApproval_ClientApprovedWiresACHstobesent { get; set; }
        public int Home_OnAccountCash_Apply { get; set; }
        public int Home_OnAccountCash_NonFactoredApprove { get; set; }
        public int Home_OnAccountCash_NonFactoredDelete { get; set; }
        /// <summary>
        /// Likewise, each of these four approval entries has a fourth-level Save and Delete pair
        /// below.
        /// </summary>
        public int Home_OtherApproval_ParticipantTransferApprovals { get; set; }
        public int Home_OtherApproval_ClientTransferApprovals { get; set; }
        public int Home_OtherApproval_ChargeBackApproval { get; set; }
        public int Home_OtherApproval_ChargeBackSecondApproval { get; set; }
        public int Approval_FinalApproval_Save { get; set; }
        public int Approval_FinalApproval_Delete { get; set; }
        /// <summary>
        /// Third-level sections of Create_Client; the same six section names, with matching
        /// fourth-level actions, repeat under ClientList_EditClientSetup.
        /// </summary>
        public int Create_Client_ClientInformation { get; set; }
        public int Create_Client_CorparateInfo { get; set; }
        public int Create_Client_OwnerInfo { get; set; }
        public int Create_Client_MasterClientSetup { get; set; }
        public int Create_Client_Pricing { get; set; }
        public int Create_Client_ClientContact { get; set; }
        /// <summary>
        /// Actions for Create_Participant and Create_CustomerClientRelationship; Create_Customer's
        /// only child, MasterCustomer, has its own Save at the fourth level.
        /// </summary>
        public int Create_Participant_SaveContact { get; set; }
        public int Create_Participant_Save { get; set; }
        public int Create_Customer_MasterCustomer { get; set; }
        public int Create_CustomerClientRelationship_Save { get; set; }
        public int Create_OrderSubmission_SubmitOrder { get; set; }
        public int Create_Assignment_SaveAssignment { get; set; }
        public int Create_Assignment_SaveUpdateInvoice { get; set; }
        public int Create_Assignment_SubmitFinalAssignment { get; set; }
        /// <summary>
        /// Save actions for the Maintenance screens, followed by the User actions and the delete,
        /// open and restore actions of the archive screens.
        /// </summary>
        public int Maintenance_SystemMaintenance_Save { get; set; }
        public int Maintenance_ClientMaintenance_Save { get; set; }
        public int Maintenance_ParticipantMaintenance_Save { get; set; }
        public int User_CreateUser_Save { get; set; }
        public int User_UserList_Delete { get; set; }
        public int User_ScreenAccess_Save { get; set; }
        public int Archive_OrderArchive_Delete { get; set; }
        /// <summary>
        /// Archive_AssignmentArchive has three actions, while Archive_OrderArchive has only Delete.
        /// </summary>
        public int Archive_AssignmentArchive_Open { get; set; }
        public int Archive_AssignmentArchive_Restore { get; set; }
        public int Archive_AssignmentArchive_Delete { get; set; }
        /// <summary>
        /// ClientList branches: BankInformation and Documents under ClientInformation, and the six
        /// EditClientSetup sections that match Create_Client's.
        /// </summary>
        public int ClientList_ClientInformation_BankInformation { get; set; }
        public int ClientList_ClientInformation_Documents { get; set; }
        public int ClientList_EditClientSetup_ClientInformation { get; set; }
        public int ClientList_EditClientSetup_CorparateInfo { get; set; }
        public int ClientList_EditClientSetup_OwnerInfo { get; set; }
        public int ClientList_EditClientSetup_MasterClientSetup { get; set; }
        public int ClientList_EditClientSetup_Pricing { get; set; }
        public int ClientList_EditClientSetup_ClientContact { get; set; }
        public int ParticipantList_ParticipantInformation_BankInformation { get; set; }
        public int ParticipantList_ParticipantInformation_Documents { get; set; }
        public int ParticipantList_EditParticipantSetup_SaveContact { get; set; }
        public int ParticipantList_EditParticipantSetup_Save { get; set; }
        /// <summary>
        /// Fourth-level Save and Delete pairs for the Home funding queues and the other approvals
        /// listed above.
        /// </summary>
        public int Home_FundingApproval_ParticipantFundingsRequiring2ndApproval_Save { get; set; }
        public int Home_FundingApproval_ParticipantFundingsRequiring2ndApproval_Delete { get; set; }
        public int Home_FundingApproval_FundingsRequiring2ndApproval_Save { get; set; }
        public int Home_FundingApproval_FundingsRequiring2ndApproval_Delete { get; set; }
        public int Home_FundingApproval_ParticipantApprovedWiresACHstobesent_Save { get; set; }
        public int Home_FundingApproval_ParticipantApprovedWiresACHstobesent_Delete { get; set; }
        public int Home_FundingApproval_ClientApprovedWiresACHstobesent_Save { get; set; }
        public int Home_FundingApproval_ClientApprovedWiresACHstobesent_Delete { get; set; }
        public int Home_OtherApproval_ParticipantTransferApprovals_Save { get; set; }
        public int Home_OtherApproval_ParticipantTransferApprovals_Delete { get; set; }
        public int Home_OtherApproval_ClientTransferApprovals_Save { get; set; }
        public int Home_OtherApproval_ClientTransferApprovals_Delete { get; set; }
        public int Home_OtherApproval_ChargeBackApproval_Save { get; set; }
        public int Home_OtherApproval_ChargeBackApproval_Delete { get; set; }
        public int Home_OtherApproval_ChargeBackSecondApproval_Save { get; set; }
        public int Home_OtherApproval_ChargeBackSecondApproval_Delete { get; set; }
        /// <summary>
        /// Fourth-level actions for the Create_Client sections; the lowercase save in
        /// Create_Client_CorparateInfo_save is part of the name and is mirrored in
        /// ClientList_EditClientSetup_CorparateInfo_save.
        /// </summary>
        public int Create_Client_ClientInformation_Save { get; set; }
        public int Create_Client_CorparateInfo_save { get; set; }
        public int Create_Client_OwnerInfo_Save { get; set; }
        public int Create_Client_OwnerInfo_Delete { get; set; }
        public int Create_Client_MasterClientSetup_SaveDone { get; set; }
        public int Create_Client_MasterClientSetup_SaveCreate { get; set; }
        public int Create_Client_Pricing_Save { get; set; }
        public int Create_Client_Pricing_SaveFinal { get; set; }
        public int Create_Client_ClientContact_Save { get; set; }
        public int Create_Client_ClientContact_Donotemailclient { get; set; }
        public int Create_Client_ClientContact_SelectDeselectforEmail { get; set; }
        public int Create_Client_ClientContact_SelectDeselectforCreditEmail { get; set; }
        public int Create_Client_ClientContact_Delete { get; set; }
        public int Create_Customer_MasterCustomer_Save { get; set; }
        /// <summary>
        /// BankInformation has SaveUpdate, Approve and Delete, and Documents has Add and Delete;
        /// the participant branches just below repeat the same five.
        /// </summary>
        public int ClientList_ClientInformation_BankInformation_SaveUpdate { get; set; }
        public int ClientList_ClientInformation_BankInformation_Approve { get; set; }
        public int ClientList_ClientInformation_BankInformation_Delete { get; set; }
        public int ClientList_ClientInformation_Documents_Add { get; set; }
        public int ClientList_ClientInformation_Documents_Delete { get; set; }
        public int ClientList_EditClientSetup_ClientInformation_Save { get; set; }
        public int ClientList_EditClientSetup_CorparateInfo_save { get; set; }
        public int ClientList_EditClientSetup_OwnerInfo_Save { get; set; }
        public int ClientList_EditClientSetup_OwnerInfo_Delete { get; set; }
        public int ClientList_EditClientSetup_MasterClientSetup_SaveDone { get; set; }
        public int ClientList_EditClientSetup_MasterClientSetup_SaveCreate { get; set; }
        public int ClientList_EditClientSetup_Pricing_Save { get; set; }
        public int ClientList_EditClientSetup_Pricing_SaveFinal { get; set; }
        public int ClientList_EditClientSetup_ClientContact_Save { get; set; }
        public int ClientList_EditClientSetup_ClientContact_Donotemailclient { get; set; }
        public int ClientList_EditClientSetup_ClientContact_SelectDeselectforEmail { get; set; }
        public int ClientList_EditClientSetup_ClientContact_SelectDeselectforCreditEmail { get; set; }
        public int ClientList_EditClientSetup_ClientContact_Delete { get; set; }
        /// <summary>
        /// Participant bank and document actions, with the same suffixes as the client ones above.
        /// </summary>
        public int ParticipantList_ParticipantInformation_BankInformation_SaveUpdate { get; set; }
        public int ParticipantList_ParticipantInformation_BankInformation_Approve { get; set; }
        public int ParticipantList_ParticipantInformation_BankInformation_Delete { get; set; }
        public int ParticipantList_ParticipantInformation_Documents_Add { get; set; }
        public int ParticipantList_ParticipantInformation_Documents_Delete { get; set; }
        /// <summary>
        /// More second-level Reports screens, continuing Reports_IneligibleReport and
        /// Reports_AvailabilityReport declared above; none of them has actions in this class.
        /// </summary>
        public int Reports_IxreriaAximReport { get; set; }
        public int Reports_ARAgingReport { get; set; }
        public int Reports_CustomerAgingReport { get; set; }
        public int Reports_OpenDiscountReport { get; set; }
        public int Reports_ClientTransactionSummary { get; set; }
        public int Reports_TransactionSummary { get; set; }
        public int Reports_ChargeBackReport { get; set; }
        public int Reports_ManagementDashBoard { get; set; }
        public int Reports_CustomerStatementReport { get; set; }
        public int Reports_NOAReport { get; set; }
        public int Reports_ERST01 { get; set; }
        public int Reports_ERSC01 { get; set; }
        public int Reports_SurchargeReport { get; set; }
        public int Reports_CashTransactiondetail { get; set; }
        public int Reports_TermChangesReport { get; set; }
        public int Reports_InvoiceDateAgingReport { get; set; }
        public int Reports_OnAccountCashReport { get; set; }
        public int Reports_VerificationReport { get; set; }
        public int Reports_VerificationDetail { get; set; }
        /// <summary>
        /// Third-level actions on Home_ContingentLiability, kept apart from the other Home actions.
        /// </summary>
        public int Home_ContingentLiability_ReleaseClose { get; set; }
        public int Home_ContingentLiability_Fund { get; set; }
        public int Home_ContingentLiability_Approve { get; set; }
        public int Home_ContingentLiability_Delete { get; set; }

        /// <summary>
        /// Sub-screens of Maintenance_ClientMaintenance, followed by their actions. Most take a
        /// single Save, but CashApplication takes SaveNew and SaveDone instead.
        /// </summary>
        public int Maintenance_ClientMaintenance_Funding { get; set; }
        public int Maintenance_ClientMaintenance_CashApplication { get; set; }
        public int Maintenance_ClientMaintenance_ChargeBackDilutive { get; set; }
        public int Maintenance_ClientMaintenance_ChargeBackNonDilutive { get; set; }
        public int Maintenance_ClientMaintenance_Eligibility { get; set; }
        public int Maintenance_ClientMaintenance_LoanAdjustment { get; set; }
        public int Maintenance_ClientMaintenance_Transfer { get; set; }
        public int Maintenance_ClientMaintenance_CollateralAdjustment { get; set; }
        public int Maintenance_ClientMaintenance_OnAccountCash { get; set; }
        public int Maintenance_ClientMaintenance_ContingentLiability { get; set; }
        public int Maintenance_ClientMaintenance_Funding_Save { get; set; }
        public int Maintenance_ClientMaintenance_CashApplication_SaveNew { get; set; }
        public int Maintenance_ClientMaintenance_CashApplication_SaveDone { get; set; }
        public int Maintenance_ClientMaintenance_ChargeBackDilutive_Save { get; set; }
        public int Maintenance_ClientMaintenance_ChargeBackNonDilutive_Save { get; set; }
        public int Maintenance_ClientMaintenance_Eligibility_Save { get; set; }
        public int Maintenance_ClientMaintenance_LoanAdjustment_Save { get; set; }
        public int Maintenance_ClientMaintenance_Transfer_Save { get; set; }
        public int Maintenance_ClientMaintenance_CollateralAdjustment_Save { get; set; }
        public int Maintenance_ClientMaintenance_OnAccountCash_Save { get; set; }
        public int Maintenance_ClientMaintenance_ContingentLiability_Save { get; set; }
        /// <summary>
        /// TermChange_Save and MaturityPayment_Save have no matching third-level property in this
        /// class.
        /// </summary>
        public int Maintenance_ClientMaintenance_TermChange_Save { get; set; }
        public int Maintenance_ClientMaintenance_MaturityPayment_Save { get; set; }

        /// <summary>
        /// Participant maintenance sub-screens, each with one Save action below, interleaved with
        /// refactor maintenance sub-screens, of which only the first two get a further action.
        /// </summary>
        public int Maintenance_ParticipantMaintenance_Funding { get; set; }
        public int Maintenance_ParticipantMaintenance_CashApplication { get; set; }
        public int Maintenance_ParticipantMaintenance_LoanAdjustment { get; set; }
        public int Maintenance_ParticipantMaintenance_Transfer { get; set; }
        public int Maintenance_RefactorMaintenance_IXRERIACreditLinesReceiveFileandUpdate { get; set; }
        public int Maintenance_RefactorMaintenance_IXRERIACreditLineChanges { get; set; }
        public int Maintenance_RefactorMaintenance_BatchOrderTransmissionLog { get; set; }
        public int Maintenance_RefactorMaintenance_CreditDecisionAnswerFile { get; set; }
        public int Maintenance_RefactorMaintenance_CBCandRefactorCustomerNoCrossReferenceTable { get; set; }
        public int Maintenance_RefactorMaintenance_CBCCITMissingCustomerNos { get; set; }
        public int Maintenance_ParticipantMaintenance_Funding_Save { get; set; }
        public int Maintenance_ParticipantMaintenance_CashApplication_Save { get; set; }
        public int Maintenance_ParticipantMaintenance_LoanAdjustment_Save { get; set; }
        public int Maintenance_ParticipantMaintenance_Transfer_Save { get; set; }
        public int Maintenance_RefactorMaintenance_IXRERIACreditLinesReceiveFileandUpdate_RunandUpdate { get; set; }
        public int Maintenance_RefactorMaintenance_IXRERIACreditLineChanges_EditMasterCustomer { get; set; }
    }
}
