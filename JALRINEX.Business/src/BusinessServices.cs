/*
 * Registers the business layer's interface-to-class bindings on a Ninject kernel, so that
 * resolving an interface from that kernel builds the bound class and fills its constructor
 * parameters from the same kernel. Classes such as Country take their repositories through their
 * constructors, so the kernel builds the whole chain of dependencies and no class has to create
 * its own collaborators. No scope is given, so every binding uses Ninject's default transient
 * scope and each resolution yields a new instance. RegisterServices must run on a kernel before
 * anything is resolved from it, and only once.
 */
namespace JALRINEX.Business
{
    using Ninject;

    public static class BusinessServices
    {
        /// <summary>
        /// Only adds bindings; nothing is resolved or created here, so an implementation that
        /// cannot be constructed only fails later, when its interface is first requested. Calling
        /// this twice on one kernel leaves two bindings per interface, and Ninject then throws on a
        /// plain Get of any of them because the request is ambiguous.
        /// </summary>
        public static void RegisterServices(IKernel kernel)
        {
            // Each line maps one interface to one concrete class. Replacing an implementation
            // means changing only the class on the right, and consumers that take the interface
            // keep working.
            kernel.Bind<IAccountExecutive>().To<AccountExecutiveBusiness>();
            kernel.Bind<IAddressCleaner>().To<AddressCleaner>();
            kernel.Bind<IApproval>().To<Approval>();
            kernel.Bind<IAssignment>().To<AssignmentBusiness>();
            kernel.Bind<IInvoice>().To<InvoiceBusiness>();
            kernel.Bind<IAssignmentArchiveList>().To<AssignmentArchiveList>();
            kernel.Bind<IBankRelationship>().To<BankRelationshipBusiness>();
            kernel.Bind<IBDO>().To<BDOBusiness>();
            kernel.Bind<IClientContact>().To<ClientContactBusiness>();
            kernel.Bind<IClientDetail>().To<ClientDetailBusiness>();
            kernel.Bind<IClientFunding>().To<ClientFundingBusiness>();
            kernel.Bind<IClientList>().To<ClientList>();
            kernel.Bind<IClientLogin>().To<ClientLogin>();
            kernel.Bind<IClientLoginMFA>().To<ClientLoginMFA>();
            kernel.Bind<IClientMaintenance>().To<ClientMaintenanceBusiness>();
            kernel.Bind<IClientOrder>().To<ClientOrder>();
            kernel.Bind<IClientPricing>().To<ClientPricing>();
            kernel.Bind<ICompanyType>().To<CompanyTypeBusiness>();
            kernel.Bind<ICorporateInfo>().To<CorporateInfoBusiness>();
            // Country's constructor asks for ICountryRepository, so that interface must also be
            // bound on this kernel or resolving ICountry fails.
            kernel.Bind<ICountry>().To<Country>();
            kernel.Bind<ICreditCode>().To<CreditCodeBusiness>();
            kernel.Bind<ICustomerClientList>().To<CustomerClientList>();
            kernel.Bind<ICustomerClientRelationship>().To<CustomerClientRelationshipBusiness>();
            kernel.Bind<ICustomerDetail>().To<CustomerDetailBusiness>();
            kernel.Bind<ICustomerQueue>().To<CustomerQueue>();
            kernel.Bind<IDocument>().To<DocumentBusiness>();
            kernel.Bind<IEligibilityCriteria>().To<EligibilityCriteria>();
            kernel.Bind<IIndustry>().To<IndustryBusiness>();
            kernel.Bind<IIneligibleCode>().To<IneligibleCodeBusiness>();
            kernel.Bind<IIneligibleInvoice>().To<IneligibleInvoice>();
            kernel.Bind<IInEligibleSetAside>().To<InEligibleSetAsideBusiness>();
            kernel.Bind<ILoanType>().To<LoanTypeBusiness>();
            kernel.Bind<IMasterClientSetup>().To<MasterClientSetupBusiness>();
            kernel.Bind<IMasterCustomer>().To<MasterCustomer>();
            kernel.Bind<IMasterCustomerBalances>().To<MasterCustomerBalances>();
            kernel.Bind<IMasterCustomerContacts>().To<MasterCustomerContacts>();
            kernel.Bind<IMasterCustomerCreditInfo>().To<MasterCustomerCreditInfo>();
            kernel.Bind<IMasterCustomerList>().To<MasterCustomerList>();
            kernel.Bind<IMasterCustomerNamesAdderess>().To<MasterCustomerNamesAdderess>();
            kernel.Bind<IMasterCustomerNotes>().To<MasterCustomerNotes>();
            kernel.Bind<INonFactored>().To<NonFactoredBusiness>();
            kernel.Bind<IOrderList>().To<OrderList>();
            kernel.Bind<IOrder>().To<OrderBusiness>();
            kernel.Bind<IOwnerInfo>().To<OwnerInfoBusiness>();
            kernel.Bind<IPaidInvoice>().To<PaidInvoice>();
            kernel.Bind<IParticipantSetup>().To<ParticipantSetup>();
            kernel.Bind<IScreenAccess>().To<ScreenAccess>();
            kernel.Bind<ISource>().To<SourceBusiness>();
            kernel.Bind<IState>().To<State>();
            kernel.Bind<ISubLoanSetup>().To<SubLoanSetupBusiness>();
            kernel.Bind<ISystemMaintenance>().To<SystemMaintenanceBusiness>();
            kernel.Bind<ITerms>().To<TermsBusiness>();
            kernel.Bind<IChargeBackCode>().To<ChargeBackCode>();
            kernel.Bind<IShippingCarrier>().To<ShippingCarrierBusiness>();
            kernel.Bind<ITransactionReport>().To<TransactionReport>();
            kernel.Bind<IUnderWriter>().To<UnderWriterBusiness>();
            kernel.Bind<IUserAuthority>().To<UserAuthority>();
            kernel.Bind<IRefactorMaintenance>().To<RefactorMaintenance>();

            // The order of these bindings does not matter, because Ninject looks bindings up by
            // the requested interface, not by the order they were added in.
            kernel.Bind<IClientCash>().To<ClientCashBusiness>();
            kernel.Bind<INonFactoredInvoice>().To<NonFactoredInvoice>();
            kernel.Bind<IClientCollateralAdjustment>().To<ClientCollateralAdjustmentBusiness>();
            kernel.Bind<IClientLoanAdjustment>().To<ClientLoanAdjustmentBusiness>();
            kernel.Bind<IClientStatus>().To<ClientStatus>();
            kernel.Bind<IClientOnAccountCash>().To<ClientOnAccountCashBusiness>();
            kernel.Bind<IParticipantMaintenance>().To<ParticipantMaintenanceBusiness>();
            kernel.Bind<IParticipantFunding>().To<ParticipantFundingBusiness>();
            kernel.Bind<IParticipantLoanAdjustment>().To<ParticipantLoanAdjustmentBusiness>();
            kernel.Bind<IChargeBackReport>().To<ChargeBackReport>();
            kernel.Bind<IFundingApproval>().To<FundingApproval>();
            kernel.Bind<ICreditLine>().To<CreditLine>();
            kernel.Bind<IParticipantList>().To<ParticipantList>();
            kernel.Bind<IAuditHeader>().To<AuditHeaderBusiness>();
            kernel.Bind<IAuditDetail>().To<AuditDetailBusiness>();
            kernel.Bind<IAuditTrail>().To<AuditTrailBusiness>();
            kernel.Bind<IAvailabilityReport>().To<AvailabilityReportBusiness>();
            kernel.Bind<IContingentLiability>().To<ContingentLiabilityBusiness>();
            // The interface and the class have different names, so a search for one name will not
            // find the other; only this line links them.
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

            kernel.Bind<ISurchargeReport>().To<SurchargeReportBusiness>();
            kernel.Bind<ITermChanges>().To<TermChanges>();
            kernel.Bind<INotesHistory>().To<NotesHistoryBusiness>();
            kernel.Bind<ICashTransactionDetail>().To<CashTransactionDetail>();
            kernel.Bind<ICustomerMerge>().To<CustomerMerge>();
            kernel.Bind<ICustomerMaintenance>().To<CustomerMaintenanceBusiness>();
            kernel.Bind<IInvoiceDateAging>().To<InvoiceDateAging>();

            kernel.Bind<IBatchOrderTransmission>().To<BatchOrderTransmission>();

            kernel.Bind<ICreditDecisionUpdate>().To<CreditDecisionUpdate>();

            kernel.Bind<IAuditTrailExport>().To<AuditTrailExport>();
            kernel.Bind<IVerificationReport>().To<VerificationReport>();
            kernel.Bind<IVerificationDetail>().To<VerificationDetail>();
            kernel.Bind<IUserValidation>().To<UserValidation>();
            // Binding the Entity Framework DbContext base type lets any constructor that asks for
            // a DbContext receive the model's entity context. Because the binding is transient,
            // each resolution creates its own context, so objects resolved separately share no
            // tracked entities or connection unless a scope is added here.
            kernel.Bind<System.Data.Entity.DbContext>().To<JALRINEX.Models.JALRINEXEntities>();
        }
    }
}
