namespace JALRINEX.Business
{
    using Ninject;

    /// <summary>
    /// Composition root for the business layer: maps every business interface to its concrete class
    /// so callers resolve services through the kernel rather than constructing them.
    /// </summary>
    public static class BusinessServices
    {
        /// <summary>
        /// Must run once at startup before anything asks the kernel for a business service; an
        /// interface left unbound here fails only when first resolved. No scope is given, so
        /// Ninject's default transient scope applies and each resolution builds a new instance with
        /// its own repositories.
        /// </summary>
        public static void RegisterServices(IKernel kernel)
        {
            // Bindings are plain interface-to-class pairs with no conditions or names, so each
            // interface may be bound only once; a second binding for the same interface makes
            // resolution ambiguous.
            kernel.Bind<IAccountExecutive>().To<AccountExecutive>();
            kernel.Bind<IAddressCleaner>().To<AddressCleaner>();
            kernel.Bind<IApproval>().To<Approval>();
            kernel.Bind<IAssignment>().To<Assignment>();
            kernel.Bind<IInvoice>().To<Invoice>();
            kernel.Bind<IAssignmentArchiveList>().To<AssignmentArchiveList>();
            kernel.Bind<IBankRelationship>().To<BankRelationship>();
            kernel.Bind<IBDO>().To<BDO>();
            kernel.Bind<IClientContact>().To<ClientContact>();
            kernel.Bind<IClientDetail>().To<ClientDetail>();
            kernel.Bind<IClientFunding>().To<ClientFunding>();
            kernel.Bind<IClientList>().To<ClientList>();
            kernel.Bind<IClientLogin>().To<ClientLogin>();
            kernel.Bind<IClientLoginMFA>().To<ClientLoginMFA>();
            kernel.Bind<IClientMaintenance>().To<ClientMaintenance>();
            kernel.Bind<IClientOrder>().To<ClientOrder>();
            kernel.Bind<IClientPricing>().To<ClientPricing>();
            kernel.Bind<ICompanyType>().To<CompanyType>();
            kernel.Bind<ICorporateInfo>().To<CorporateInfo>();
            kernel.Bind<ICountry>().To<Country>();
            kernel.Bind<ICreditCode>().To<CreditCode>();
            kernel.Bind<ICustomerClientList>().To<CustomerClientList>();
            kernel.Bind<ICustomerClientRelationship>().To<CustomerClientRelationship>();
            kernel.Bind<ICustomerDetail>().To<CustomerDetail>();
            kernel.Bind<ICustomerQueue>().To<CustomerQueue>();
            kernel.Bind<IDocument>().To<Document>();
            kernel.Bind<IEligibilityCriteria>().To<EligibilityCriteria>();
            kernel.Bind<IIndustry>().To<Industry>();
            kernel.Bind<IIneligibleCode>().To<IneligibleCode>();
            kernel.Bind<IIneligibleInvoice>().To<IneligibleInvoice>();
            kernel.Bind<IInEligibleSetAside>().To<InEligibleSetAside>();
            kernel.Bind<ILoanType>().To<LoanType>();
            kernel.Bind<IMasterClientSetup>().To<MasterClientSetup>();
            kernel.Bind<IMasterCustomer>().To<MasterCustomer>();
            kernel.Bind<IMasterCustomerBalances>().To<MasterCustomerBalances>();
            kernel.Bind<IMasterCustomerContacts>().To<MasterCustomerContacts>();
            kernel.Bind<IMasterCustomerCreditInfo>().To<MasterCustomerCreditInfo>();
            kernel.Bind<IMasterCustomerList>().To<MasterCustomerList>();
            kernel.Bind<IMasterCustomerNamesAdderess>().To<MasterCustomerNamesAdderess>();
            kernel.Bind<IMasterCustomerNotes>().To<MasterCustomerNotes>();
            kernel.Bind<INonFactored>().To<NonFactored>();
            kernel.Bind<IOrderList>().To<OrderList>();
            kernel.Bind<IOrder>().To<Order>();
            kernel.Bind<IOwnerInfo>().To<OwnerInfo>();
            kernel.Bind<IPaidInvoice>().To<PaidInvoice>();
            kernel.Bind<IParticipantSetup>().To<ParticipantSetup>();
            kernel.Bind<IScreenAccess>().To<ScreenAccess>();
            kernel.Bind<ISource>().To<Source>();
            kernel.Bind<IState>().To<State>();
            kernel.Bind<ISubLoanSetup>().To<SubLoanSetup>();
            kernel.Bind<ISystemMaintenance>().To<SystemMaintenance>();
            kernel.Bind<ITerms>().To<Terms>();
            kernel.Bind<IChargeBackCode>().To<ChargeBackCode>();
            kernel.Bind<IShippingCarrier>().To<ShippingCarrier>();
            kernel.Bind<ITransactionReport>().To<TransactionReport>();
            kernel.Bind<IUnderWriter>().To<UnderWriter>();
            kernel.Bind<IUserAuthority>().To<UserAuthority>();
            kernel.Bind<IRefactorMaintenance>().To<RefactorMaintenance>();

            // Cash, adjustment, participant and audit services follow; they resolve their
            // repositories through the same kernel, so those repositories must be bound elsewhere
            // too.
            kernel.Bind<IClientCash>().To<ClientCash>();
            kernel.Bind<INonFactoredInvoice>().To<NonFactoredInvoice>();
            kernel.Bind<IClientCollateralAdjustment>().To<ClientCollateralAdjustment>();
            kernel.Bind<IClientLoanAdjustment>().To<ClientLoanAdjustment>();
            kernel.Bind<IClientStatus>().To<ClientStatus>();
            kernel.Bind<IClientOnAccountCash>().To<ClientOnAccountCash>();
            kernel.Bind<IParticipantMaintenance>().To<ParticipantMaintenance>();
            kernel.Bind<IParticipantFunding>().To<ParticipantFunding>();
            kernel.Bind<IParticipantLoanAdjustment>().To<ParticipantLoanAdjustment>();
            kernel.Bind<IChargeBackReport>().To<ChargeBackReport>();
            kernel.Bind<IFundingApproval>().To<FundingApproval>();
            kernel.Bind<ICreditLine>().To<CreditLine>();
            kernel.Bind<IParticipantList>().To<ParticipantList>();
            kernel.Bind<IAuditHeader>().To<AuditHeader>();
            kernel.Bind<IAuditDetail>().To<AuditDetail>();
            kernel.Bind<IAuditTrail>().To<AuditTrail>();
            // Report services start here; they are bound the same way as the maintenance services.
            kernel.Bind<IAvailabilityReport>().To<AvailabilityReport>();
            kernel.Bind<IContingentLiability>().To<ContingentLiability>();
            kernel.Bind<ICITAximReport>().To<IXRERIAAximReport>();
            kernel.Bind<ILoanLedgerReport>().To<LoanLedgerReport>();
            kernel.Bind<IManagementDashBoard>().To<ManagementDashBoard>();
            kernel.Bind<IARAging>().To<ARAging>();
            kernel.Bind<IOpenDiscount>().To<OpenDiscount>();
            kernel.Bind<IChargeBack>().To<ChargeBack>();
            kernel.Bind<ICustomerAging>().To<CustomerAging>();
            kernel.Bind<ICustomerStatement>().To<CustomerStatement>();
            kernel.Bind<INOAReport>().To<NOAReport>();
            kernel.Bind<IERS_T01Report>().To<ERS_T01Report>();
            kernel.Bind<IERS_C01Report>().To<ERS_C01Report>();

            kernel.Bind<ISurchargeReport>().To<SurchargeReport>();
            kernel.Bind<ITermChanges>().To<TermChanges>();
            kernel.Bind<INotesHistory>().To<NotesHistory>();
            kernel.Bind<ICashTransactionDetail>().To<CashTransactionDetail>();
            kernel.Bind<ICustomerMerge>().To<CustomerMerge>();
            kernel.Bind<ICustomerMaintenance>().To<CustomerMaintenance>();
            kernel.Bind<IInvoiceDateAging>().To<InvoiceDateAging>();

            kernel.Bind<IBatchOrderTransmission>().To<BatchOrderTransmission>();

            kernel.Bind<ICreditDecisionUpdate>().To<CreditDecisionUpdate>();

            kernel.Bind<IAuditTrailExport>().To<AuditTrailExport>();
            kernel.Bind<IVerificationReport>().To<VerificationReport>();
            kernel.Bind<IVerificationDetail>().To<VerificationDetail>();
        }
    }
}
