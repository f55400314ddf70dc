/*
 * Maps each repository interface to the concrete class Ninject should build when that interface is
 * requested, on a kernel the caller passes in. None of these bindings names a scope, so Ninject's
 * default transient scope applies and each request creates a new repository instance. The three
 * repositories whose code appears above each build their own JALRINEXEntities in their
 * constructor. Two of them resolved together therefore share neither a context nor its change
 * tracking.
 */
using Ninject;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Holds no state and only adds bindings to the kernel it is given. The composition root must
    /// call RegisterServices before anything asks the kernel for one of these interfaces, because
    /// Ninject cannot build an interface that has no binding.
    /// </summary>
    public static class RepositoryServices
    {

        /// <summary>
        /// A null kernel throws at the first Bind. Calling this twice on one kernel registers every
        /// pair again, and Ninject then refuses to resolve those interfaces because more than one
        /// binding matches.
        /// </summary>
        public static void RegisterServices(IKernel kernel)
        {
            //All Repository bindings are done here. 
            kernel.Bind<IAccountExecutiveRepository>().To<AccountExecutiveRepository>();
            // Registration order has no effect on resolution: Ninject looks bindings up by the
            // requested interface type, so new lines can go anywhere in this list.
            kernel.Bind<IApprovalRepository>().To<ApprovalRepository>();
            kernel.Bind<IAssignmentArchiveListRepository>().To<AssignmentArchiveListRepository>();
            // To<T> only compiles when T implements the bound interface, so a class that stops
            // implementing its interface shows up as a build error on its line here rather than at
            // run time.
            kernel.Bind<IAssignmentRepository>().To<AssignmentRepository>();
            kernel.Bind<IBankRelationshipRepository>().To<BankRelationshipRepository>();
            kernel.Bind<IBDORepository>().To<BDORepository>();
            kernel.Bind<IClientContactRepository>().To<ClientContactRepository>();
            kernel.Bind<IClientDetailRepository>().To<ClientDetailRepository>();
            kernel.Bind<IClientFundingRepository>().To<ClientFundingRepository>();
            kernel.Bind<IClientListRepository>().To<ClientListRepository>();
            kernel.Bind<IClientLoginRepository>().To<ClientLoginRepository>();
            kernel.Bind<IClientMaintenanceRepository>().To<ClientMaintenanceRepository>();
            kernel.Bind<IClientMaintenanceTypeRepository>().To<ClientMaintenanceTypeRepository>();
            // IClientOrderRepository, IOrderRepository and IOrderListRepository are three distinct
            // interfaces, each mapped to its own class by its own line.
            kernel.Bind<IClientOrderRepository>().To<ClientOrderRepository>();
            kernel.Bind<IClientPricingRepository>().To<ClientPricingRepository>();
            kernel.Bind<ICompanyTypeRepository>().To<CompanyTypeRepository>();
            kernel.Bind<ICorporateInfoRepository>().To<CorporateInfoRepository>();
            kernel.Bind<ICountryRepository>().To<CountryRepository>();
            kernel.Bind<ICreditCodeRepository>().To<CreditCodeRepository>();
            // Resolving ICustomerBillingInfoRepository runs the class's parameterless constructor,
            // the only constructor shown for it, which creates a fresh JALRINEXEntities context
            // for that instance.
            kernel.Bind<ICustomerBillingInfoRepository>().To<CustomerBillingInfoRepository>();
            kernel.Bind<ICustomerCleanedAddressRepository>().To<CustomerCleanedAddressRepository>();
            // Each resolved ICustomerClientCreditInsuranceRepository has its own context, so an
            // Update or CreditLineAllocation on it does not see unsaved changes made through
            // another instance.
            kernel.Bind<ICustomerClientCreditInsuranceRepository>().To<CustomerClientCreditInsuranceRepository>();
            kernel.Bind<ICustomerClientListRepository>().To<CustomerClientListRepository>();
            kernel.Bind<ICustomerClientRelationshipRepository>().To<CustomerClientRelationshipRepository>();
            kernel.Bind<ICustomerContactRepository>().To<CustomerContactRepository>();
            kernel.Bind<ICustomerCreditInsuranceRepository>().To<CustomerCreditInsuranceRepository>();
            kernel.Bind<ICustomerDetailRepository>().To<CustomerDetailRepository>();
            kernel.Bind<ICustomerQueueRepository>().To<CustomerQueueRepository>();
            kernel.Bind<ICustomerSetupRepository>().To<CustomerSetupRepository>();
            kernel.Bind<IDocumentRepository>().To<DocumentRepository>();
            // The class name here is spelled EligiblityCriteriaRepository, differently from its
            // interface, so a text search for one name does not find the other.
            kernel.Bind<IEligibilityCriteriaRepository>().To<EligiblityCriteriaRepository>();
            kernel.Bind<IIndustryRepository>().To<IndustryRepository>();
            kernel.Bind<IIneligibleCodeRepository>().To<IneligibleCodeRepository>();
            kernel.Bind<IIneligibleInvoiceRepository>().To<IneligibleInvoiceRepository>();
            kernel.Bind<IInEligibleSetAsideRepository>().To<InEligibleSetAsideRepository>();
            kernel.Bind<IInvoiceRepository>().To<InvoiceRepository>();
            kernel.Bind<ILoanTypeRepository>().To<LoanTypeRepository>();
            kernel.Bind<IMasterClientSetupRepository>().To<MasterClientSetupRepository>();
            kernel.Bind<IMasterCustomerBalancesRepository>().To<MasterCustomerBalancesRepository>();
            kernel.Bind<IMasterCustomerContactsRepository>().To<MasterCustomerContactsRepository>();
            kernel.Bind<IMasterCustomerCreditInfoRepository>().To<MasterCustomerCreditInfoRepository>();
            kernel.Bind<IMasterCustomerListDetailRepository>().To<MasterCustomerListDetailRepository>();
            kernel.Bind<IMasterCustomerNamesAdderessRepository>().To<MasterCustomerNamesAdderessRepository>();
            kernel.Bind<IRefactoredCustomerNoHistoryRepository>().To<RefactoredCustomerNoHistoryRepository>();
            // ICustomerLineTypeHistoryRepository resolves to a class whose Save returns -1 on
            // failure instead of throwing, so consumers that receive it through this binding must
            // check the returned value.
            kernel.Bind<ICustomerLineTypeHistoryRepository>().To<CustomerLineTypeHistoryRepository>();
            kernel.Bind<IMasterCustomerNotesRepository>().To<MasterCustomerNotesRepository>();
            kernel.Bind<IMasterCustomerRepository>().To<MasterCustomerRepository>();
            kernel.Bind<INonFactoredRepository>().To<NonFactoredRepository>();
            kernel.Bind<IOrderListRepository>().To<OrderListRepository>();
            kernel.Bind<IOrderRepository>().To<OrderRepository>();
            kernel.Bind<IOwnerInfoRepository>().To<OwnerInfoRepository>();
            kernel.Bind<IPaidInvoiceRepository>().To<PaidInvoiceRepository>();
            kernel.Bind<IParticipantContactRepository>().To<ParticipantContactRepository>();
            kernel.Bind<IParticipantRepository>().To<ParticipantRepository>();
            // Each line binds exactly one interface to one class, and none uses ToMethod or
            // ToConstant, so Ninject builds every one of these classes through a constructor.
            kernel.Bind<IScreenAccessRepository>().To<ScreenAccessRepository>();
            kernel.Bind<ISourceRepository>().To<SourceRepository>();
            kernel.Bind<IStateRepository>().To<StateRepository>();
            kernel.Bind<ISubLoanSetupDateRepository>().To<SubLoanSetupDateRepository>();
            kernel.Bind<ISubLoanSetupRepository>().To<SubLoanSetupRepository>();
            kernel.Bind<ISystemMaintenanceRepository>().To<SystemMaintenanceRepository>();
            kernel.Bind<ITermsRepository>().To<TermsRepository>();
            kernel.Bind<IChargeBackCodeRepository>().To<ChargeBackCodeRepository>();
            kernel.Bind<IShippingCarrierRepository>().To<ShippingCarrierRepository>();
            kernel.Bind<ITradeStyleRepository>().To<TradeStyleRepository>();
            kernel.Bind<ITransactionReportRepository>().To<TransactionReportRepository>();
            kernel.Bind<IUnderWriterRepository>().To<UnderWriterRepository>();
            kernel.Bind<IUserAuthorityRepository>().To<UserAuthorityRepository>();
            // IUserMFARepository here and IClientLoginMFARepository further down are separate
            // interfaces with separate bindings, so a request for one never yields the other's
            // class.
            kernel.Bind<IUserMFARepository>().To<UserMFARepository>();
            kernel.Bind<IWorkFlowTransactionRepository>().To<WorkFlowTransactionRepository>();
            kernel.Bind<IRefactorMaintenanceTypeRepository>().To<RefactorMaintenanceTypeRepository>();
            kernel.Bind<IBatchProcessRepository>().To<BatchProcessRepository>();
            kernel.Bind<INonFactoredInvoiceRepository>().To<NonFactoredInvoiceRepository>();
            kernel.Bind<IClientCollateralAdjustmentRepository>().To<ClientCollateralAdjustmentRepository>();
            kernel.Bind<IAdjustmentTypeRepository>().To<AdjustmentTypeRepository>();
            kernel.Bind<IFeeTypeRepository>().To<FeeTypeRepository>();
            kernel.Bind<ITransactionTypeRepository>().To<TransactionTypeRepository>();
            kernel.Bind<IClientStatusRepository>().To<ClientStatusRepository>();
            kernel.Bind<IClientEligibilityRepository>().To<ClientEligibilityRepository>();
            kernel.Bind<IClientCashRepository>().To<ClientCashRepository>();
            kernel.Bind<IClientOnAccountCashRepository>().To<ClientOnAccountCashRepository>();
            kernel.Bind<IClientTransferRepository>().To<ClientTransferRepository>();
            kernel.Bind<IParticipantMaintenanceRepository>().To<ParticipantMaintenanceRepository>();
            kernel.Bind<IParticipantMaintenanceTypeRepository>().To<ParticipantMaintenanceTypeRepository>();
            kernel.Bind<IParticipantFundingRepository>().To<ParticipantFundingRepository>();
            kernel.Bind<IChargeBackReportRepository>().To<ChargeBackReportRepository>();
            kernel.Bind<IParticipantTransferRepository>().To<ParticipantTransferRepository>();
            kernel.Bind<IChargeBackApprovalRepository>().To<ChargeBackApprovalRepository>();
            kernel.Bind<IParticipantListRepository>().To<ParticipantListRepository>();
            kernel.Bind<IAuditHeaderRepository>().To<AuditHeaderRepository>();
            kernel.Bind<IAuditDetailRepository>().To<AuditDetailRepository>();
            // IAuditTrailRepository and IAuditTrailExportRepository are bound independently, so
            // either can point to another implementation without touching the other.
            kernel.Bind<IAuditTrailRepository>().To<AuditTrailRepository>();
            kernel.Bind<IScreenRepository>().To<ScreenRepository>();
            kernel.Bind<ICreditLineRepository>().To<CreditLineRepository>();
            kernel.Bind<IAvailabilityReportRepository>().To<AvailabilityReportRepository>();
            kernel.Bind<IContingentLiabilityRepository>().To<ContingentLiabilityRepository>();
            kernel.Bind<ILoanLedgerReportRepository>().To<LoanLedgerReportRepository>();
            kernel.Bind<IManagementDashBoardRepository>().To<ManagementDashBoardRepository>();
            kernel.Bind<IARAgingReportRepository>().To<ARAgingReportRepository>();
            // Both sides of this binding use the same spelling, so renaming either type means
            // changing this line to match or the project stops compiling.
            kernel.Bind<IIxreriaAximReportRespository>().To<IxreriaAximReportRespository>();
            kernel.Bind<IOpenDiscountRepository>().To<OpenDiscountRepository>();
            kernel.Bind<ICustomerAgingRepository>().To<CustomerAgingRepository>();
            kernel.Bind<ICustomerStatementRepository>().To<CustomerStatementRepository>();
            kernel.Bind<INOAReportRepository>().To<NOAReportRepository>();
            kernel.Bind<IERS_T01ReportRepository>().To<ERS_T01ReportRepository>();
            kernel.Bind<IERS_C01ReportRepository>().To<ERS_C01ReportRepository>();
            kernel.Bind<IClientEstimatedFeeRepository>().To<ClientEstimatedFeeRepository>();
            kernel.Bind<IParticipantEstimatedFeeRepository>().To<ParticipantEstimatedFeeRepository>();
            kernel.Bind<ISurchargeReportRepository>().To<SurchargeReportRepository>();
            // Ninject picks the constructor with the most parameters it can resolve. Adding a
            // constructor parameter typed as one of these interfaces to a repository makes Ninject
            // inject it from this list.
            kernel.Bind<ITermsChangeRepository>().To<TermsChangeRepository>();
            kernel.Bind<INotesHistoryRepository>().To<NotesHistoryRepository>();
            kernel.Bind<ICashTransactionDetailRepository>().To<CashTransactionDetailRepository>();
            kernel.Bind<ICustomerMergeRepository>().To<CustomerMergeRepository>();
            kernel.Bind<ICustomerMaintenanceRepository>().To<CustomerMaintenanceRepository>();
            kernel.Bind<IInvoiceDateAgingRepository>().To<InvoiceDateAgingRepository>();
            kernel.Bind<IBatchOrderTransmissionRepository>().To<BatchOrderTransmissionRepository>();
            kernel.Bind<ICreditDecisionUpdateRepository>().To<CreditDecisionUpdateRepository>();
            kernel.Bind<IAuditTrailExportRepository>().To<AuditTrailExportRepository>();
            kernel.Bind<IClientLoginMFARepository>().To<ClientLoginMFARepository>();
            kernel.Bind<IUserPasswordHistoryRepository>().To<UserPasswordHistoryRepository>();
            kernel.Bind<IVerificationReportRepository>().To<VerificationReportRepository>();
            kernel.Bind<IVerificationDetailRepository>().To<VerificationDetailRepository>();
            // A repository interface added later needs its own Bind line in this method. Until
            // then, any constructor that asks the kernel for it fails with an activation error.
            kernel.Bind<IInvoiceVerifiedUpdateRepository>().To<InvoiceVerifiedUpdateRepository>();
        }
    }
}
