/*
 * Exposes the database as an Entity Framework 6 context whose model comes from mapping metadata
 * rather than from the classes, and OnModelCreating enforces this. DbSet properties give LINQ
 * access to each mapped entity. Wrapper methods call a composable store function and stored
 * procedures through the underlying ObjectContext. Every wrapper follows the same order: build one
 * ObjectParameter per argument, using a value-less typed parameter when the argument is null, then
 * pass the parameters by name to CreateQuery or ExecuteFunction. An instance holds a connection
 * and a change tracker, and DbContext releases both on Dispose.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    
    public class JALRINEXEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up the connection string named
        /// JALRINEXEntities in the application configuration and fail if it is absent, rather than
        /// treating the text as a database name. That entry has to be an entity connection string
        /// carrying the model metadata, because OnModelCreating refuses to build a model from code.
        /// </summary>
        public JALRINEXEntities()
            : base("name=JALRINEXEntities")
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it must derive the model from the classes
        /// themselves, which happens when the connection string carries no model metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here turns that configuration mistake into an error on first use of the
            // context, instead of letting Entity Framework infer a schema that may not match the
            // database.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Each set maps one entity type of the model, and queries use these property names.
        /// DbContext assigns a set to every public settable DbSet property when the context is
        /// constructed, so none is null on a live instance.
        /// </summary>
        public virtual DbSet<AccountExecutive> AccountExecutives { get; set; }
        public virtual DbSet<ActionCode> ActionCodes { get; set; }
        public virtual DbSet<AdjustmentType> AdjustmentTypes { get; set; }
        public virtual DbSet<AuditDetail> AuditDetails { get; set; }
        public virtual DbSet<AuditHeader> AuditHeaders { get; set; }
        public virtual DbSet<AvailabilityReportCalcField> AvailabilityReportCalcFields { get; set; }
        public virtual DbSet<BankRelationshipType> BankRelationshipTypes { get; set; }
        public virtual DbSet<BatchProcess> BatchProcesses { get; set; }
        public virtual DbSet<BatchType> BatchTypes { get; set; }
        public virtual DbSet<BDO> BDOes { get; set; }
        /// <summary>
        /// Several sets carry a numeric suffix that their entity types lack, such as
        /// ChargeBackCodes1, Countries1, OrderStatus1, ReasonCodes1, States1, Terms1 and
        /// InvoiceTermChanges1; code must use these exact property names.
        /// </summary>
        public virtual DbSet<ChargeBackCodes> ChargeBackCodes1 { get; set; }
        public virtual DbSet<ChargebackType> ChargebackTypes { get; set; }
        public virtual DbSet<IxreriaAximReport> IxreriaAximReports { get; set; }
        public virtual DbSet<ClientChargeBack> ClientChargeBacks { get; set; }
        public virtual DbSet<ClientCollateralAdjustment> ClientCollateralAdjustments { get; set; }
        public virtual DbSet<ClientDetail> ClientDetails { get; set; }
        public virtual DbSet<ClientFactoringTieredCalculation> ClientFactoringTieredCalculations { get; set; }
        public virtual DbSet<ClientFunding> ClientFundings { get; set; }
        public virtual DbSet<ClientInterestCalcField> ClientInterestCalcFields { get; set; }
        public virtual DbSet<ClientInterestCalcFields_Receivable> ClientInterestCalcFields_Receivable { get; set; }
        public virtual DbSet<ClientInterestStatementReport> ClientInterestStatementReports { get; set; }
        public virtual DbSet<ClientInterestStatementSummary> ClientInterestStatementSummaries { get; set; }
        public virtual DbSet<ClientLoanAdjustment> ClientLoanAdjustments { get; set; }
        public virtual DbSet<ClientMaintenance> ClientMaintenances { get; set; }
        public virtual DbSet<ClientMaintenanceType> ClientMaintenanceTypes { get; set; }
        public virtual DbSet<ClientTransfer> ClientTransfers { get; set; }
        public virtual DbSet<ClientUserRelationship> ClientUserRelationships { get; set; }
        public virtual DbSet<CompanyType> CompanyTypes { get; set; }
        public virtual DbSet<ContingentLiability> ContingentLiabilities { get; set; }
        public virtual DbSet<CorporateInfo> CorporateInfoes { get; set; }
        public virtual DbSet<Countries> Countries1 { get; set; }
        public virtual DbSet<CreditCode> CreditCodes { get; set; }
        public virtual DbSet<CreditDecision> CreditDecisions { get; set; }
        public virtual DbSet<CustLineTypeHistory> CustLineTypeHistories { get; set; }
        public virtual DbSet<CustomerBillingInfo> CustomerBillingInfoes { get; set; }
        public virtual DbSet<CustomerCleanedAddress> CustomerCleanedAddresses { get; set; }
        public virtual DbSet<CustomerClientRelationship> CustomerClientRelationships { get; set; }
        public virtual DbSet<CustomerDetail> CustomerDetails { get; set; }
        public virtual DbSet<CustomerNote> CustomerNotes { get; set; }
        public virtual DbSet<CustomerSetup> CustomerSetups { get; set; }
        public virtual DbSet<Document> Documents { get; set; }
        public virtual DbSet<DocumentType> DocumentTypes { get; set; }
        public virtual DbSet<EligiblityCriteria> EligiblityCriterias { get; set; }
        public virtual DbSet<FeeType> FeeTypes { get; set; }
        public virtual DbSet<Industry> Industries { get; set; }
        public virtual DbSet<IneligibleCode> IneligibleCodes { get; set; }
        public virtual DbSet<InEligibleSetAside> InEligibleSetAsides { get; set; }
        public virtual DbSet<LiabilityType> LiabilityTypes { get; set; }
        public virtual DbSet<LineTypeMapper> LineTypeMappers { get; set; }
        public virtual DbSet<LoanType> LoanTypes { get; set; }
        public virtual DbSet<NonFactored> NonFactoreds { get; set; }
        public virtual DbSet<OrderStatus> OrderStatus1 { get; set; }
        public virtual DbSet<Participant> Participants { get; set; }
        public virtual DbSet<ParticipantAdjustmentType> ParticipantAdjustmentTypes { get; set; }
        public virtual DbSet<ParticipantCash> ParticipantCashes { get; set; }
        public virtual DbSet<ParticipantContact> ParticipantContacts { get; set; }
        public virtual DbSet<ParticipantFeeType> ParticipantFeeTypes { get; set; }
        public virtual DbSet<ParticipantFunding> ParticipantFundings { get; set; }
        public virtual DbSet<ParticipantInterestCalcField> ParticipantInterestCalcFields { get; set; }
        public virtual DbSet<ParticipantInterestStatementReport> ParticipantInterestStatementReports { get; set; }
        public virtual DbSet<ParticipantInterestStatementSummary> ParticipantInterestStatementSummaries { get; set; }
        public virtual DbSet<ParticipantLoanAdjustment> ParticipantLoanAdjustments { get; set; }
        public virtual DbSet<ParticipantMaintenance> ParticipantMaintenances { get; set; }
        public virtual DbSet<ParticipantMaintenanceType> ParticipantMaintenanceTypes { get; set; }
        public virtual DbSet<ParticipantTransfer> ParticipantTransfers { get; set; }
        public virtual DbSet<PostalCode> PostalCodes { get; set; }
        public virtual DbSet<ReasonCodes> ReasonCodes1 { get; set; }
        public virtual DbSet<RefactoredCustomerNoHistory> RefactoredCustomerNoHistories { get; set; }
        public virtual DbSet<RefactorMaintenanceType> RefactorMaintenanceTypes { get; set; }
        public virtual DbSet<ScreenAccessibility> ScreenAccessibilities { get; set; }
        public virtual DbSet<Screen> Screens { get; set; }
        public virtual DbSet<ShippingCarrier> ShippingCarriers { get; set; }
        public virtual DbSet<Source> Sources { get; set; }
        public virtual DbSet<States> States1 { get; set; }
        public virtual DbSet<SubLoanSetup> SubLoanSetups { get; set; }
        public virtual DbSet<SubLoanSetupDate> SubLoanSetupDates { get; set; }
        public virtual DbSet<SystemMaintenance> SystemMaintenances { get; set; }
        public virtual DbSet<Terms> Terms1 { get; set; }
        public virtual DbSet<TradeStyle> TradeStyles { get; set; }
        public virtual DbSet<TransactionType> TransactionTypes { get; set; }
        public virtual DbSet<UnderWriter> UnderWriters { get; set; }
        public virtual DbSet<WorkFlow> WorkFlows { get; set; }
        public virtual DbSet<WorkFlowGroup> WorkFlowGroups { get; set; }
        public virtual DbSet<WorkFlowRule> WorkFlowRules { get; set; }
        public virtual DbSet<WorkFlowState> WorkFlowStates { get; set; }
        public virtual DbSet<WorkFlowStep> WorkFlowSteps { get; set; }
        public virtual DbSet<WorkFlowTransaction> WorkFlowTransactions { get; set; }
        public virtual DbSet<WorkFlowUserGroup> WorkFlowUserGroups { get; set; }
        public virtual DbSet<Invoice> Invoices { get; set; }
        public virtual DbSet<Pricing> Pricings { get; set; }
        public virtual DbSet<MenuList> MenuLists { get; set; }
        public virtual DbSet<Transaction> Transactions { get; set; }
        public virtual DbSet<Assignment> Assignments { get; set; }
        public virtual DbSet<ClientEstimatedFee> ClientEstimatedFees { get; set; }
        public virtual DbSet<ParticipantEstimatedFee> ParticipantEstimatedFees { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<CustomerClientCreditInsurance> CustomerClientCreditInsurances { get; set; }
        public virtual DbSet<CustomerCreditInsurance> CustomerCreditInsurances { get; set; }
        public virtual DbSet<SurchargeReport> SurchargeReports { get; set; }
        public virtual DbSet<OwnerInfo> OwnerInfoes { get; set; }
        public virtual DbSet<AvailabilityReport> AvailabilityReports { get; set; }
        public virtual DbSet<ClientContact> ClientContacts { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<CustomerContact> CustomerContacts { get; set; }
        public virtual DbSet<InvoiceTermChange> InvoiceTermChanges1 { get; set; }
        public virtual DbSet<NotesHistory> NotesHistories { get; set; }
        public virtual DbSet<NotesType> NotesTypes { get; set; }
        public virtual DbSet<AuditTrail> AuditTrails { get; set; }
        public virtual DbSet<ClientOnAccountCash> ClientOnAccountCashes { get; set; }
        public virtual DbSet<ClientEligibility> ClientEligibilities { get; set; }
        public virtual DbSet<BankRelationship> BankRelationships { get; set; }
        public virtual DbSet<ClientCash> ClientCashes { get; set; }
        public virtual DbSet<ClientMaturityPayment> ClientMaturityPayments { get; set; }
        public virtual DbSet<CreditLineChange> CreditLineChanges { get; set; }
        public virtual DbSet<CustomerMaintenance> CustomerMaintenances { get; set; }
        public virtual DbSet<CustomerMaintenanceType> CustomerMaintenanceTypes { get; set; }
        public virtual DbSet<CustomerMergeHistory> CustomerMergeHistories { get; set; }
        public virtual DbSet<InEligibleCollateralDaily> InEligibleCollateralDailies { get; set; }
        public virtual DbSet<MasterClientSetup> MasterClientSetups { get; set; }
        public virtual DbSet<UserMFADetail> UserMFADetails { get; set; }
        public virtual DbSet<UserPasswordHistory> UserPasswordHistories { get; set; }
        public virtual DbSet<OTPVerificationClient> OTPVerificationClients { get; set; }
        public virtual DbSet<VerifiedInvoiceUpdate> VerifiedInvoiceUpdates { get; set; }
    
        /// <summary>
        /// DbFunction ties this method to the store function fnSplitString in the JALRINEXEntities
        /// container, so the call can be composed inside a LINQ to Entities query and translated to
        /// SQL. Called directly, it returns a deferred IQueryable that reaches the database only
        /// when enumerated.
        /// </summary>
        [DbFunction("JALRINEXEntities", "fnSplitString")]
        public virtual IQueryable<fnSplitString_Result> fnSplitString(string @string, string delimiter)
        {
            // The typeof overload declares the parameter's type without a value, so a null
            // argument reaches the function as SQL NULL. For example, fnSplitString(null, ",")
            // binds string as a NULL nvarchar and delimiter as ",".
            var stringParameter = @string != null ?
                new ObjectParameter("string", @string) :
                new ObjectParameter("string", typeof(string));
    
            var delimiterParameter = delimiter != null ?
                new ObjectParameter("delimiter", delimiter) :
                new ObjectParameter("delimiter", typeof(string));
    
            // The Entity SQL text refers to @string and @delimiter by name, so these must stay
            // identical to the ObjectParameter names built above or the query fails to bind.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<fnSplitString_Result>("[JALRINEXEntities].[fnSplitString](@string, @delimiter)", stringParameter, delimiterParameter);
        }
    
        /// <summary>
        /// Runs the procedure for one batch and returns the affected-row count that ExecuteFunction
        /// reports. Rows the procedure selects are not read. The count can be -1 when the procedure
        /// suppresses row counts.
        /// </summary>
        public virtual int JALRINEX_Sp_UpdateCreditDecision(Nullable<int> batchId)
        {
            // HasValue chooses between sending the number and a value-less int parameter: batchId
            // = 42 sends BatchId = 42, and batchId = null sends BatchId = NULL, which the
            // procedure then has to handle.
            var batchIdParameter = batchId.HasValue ?
                new ObjectParameter("BatchId", batchId) :
                new ObjectParameter("BatchId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_Sp_UpdateCreditDecision", batchIdParameter);
        }
    
        /// <summary>
        /// Same calling pattern as the credit-decision wrapper above, with its own procedure name
        /// and the same BatchId parameter, returning the reported affected-row count.
        /// </summary>
        public virtual int JALRINEX_Sp_UpdateCreditLine(Nullable<int> batchId)
        {
            var batchIdParameter = batchId.HasValue ?
                new ObjectParameter("BatchId", batchId) :
                new ObjectParameter("BatchId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_Sp_UpdateCreditLine", batchIdParameter);
        }
    
        /// <summary>
        /// Returns an ObjectResult that streams rows of the mapped result type as its reader is
        /// read. It can be enumerated only once, and it keeps the reader open on the connection
        /// until fully read or disposed, so materialize it with ToList when the rows are needed
        /// twice or another command must run first.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetClientStatusClientAR_Result> JALRINEX_SP_GetClientStatus(Nullable<int> clientId)
        {
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetClientStatusClientAR_Result>("JALRINEX_SP_GetClientStatus", clientIdParameter);
        }
    
        /// <summary>
        /// Both identifiers are bound independently, so either one may be sent as NULL. ClientId
        /// and ParticipantId must match the parameter names the model maps for this procedure.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetParticipantStatusforClient_Result> JALRINEX_SP_GetParticipantStatusforClient(Nullable<int> clientId, Nullable<int> participantId)
        {
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            var participantIdParameter = participantId.HasValue ?
                new ObjectParameter("ParticipantId", participantId) :
                new ObjectParameter("ParticipantId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetParticipantStatusforClient_Result>("JALRINEX_SP_GetParticipantStatusforClient", clientIdParameter, participantIdParameter);
        }
    
        /// <summary>
        /// Single-argument form of the participant status call; a null participantId sends
        /// ParticipantId as NULL.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetParticipantStatus_Result> JALRINEX_SP_GetParticipantStatus(Nullable<int> participantId)
        {
            var participantIdParameter = participantId.HasValue ?
                new ObjectParameter("ParticipantId", participantId) :
                new ObjectParameter("ParticipantId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetParticipantStatus_Result>("JALRINEX_SP_GetParticipantStatus", participantIdParameter);
        }
    
        /// <summary>
        /// This wrapper is mapped without a result type, so ExecuteFunction runs the procedure as a
        /// non-query. Any rows it selects are discarded, and only the affected-row count comes
        /// back. For the rows, use JALRINEX_SP_GetClientStatusARDetail1 below.
        /// </summary>
        public virtual int JALRINEX_SP_GetClientStatusARDetail(Nullable<int> clientId)
        {
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_SP_GetClientStatusARDetail", clientIdParameter);
        }
    
        /// <summary>
        /// Filters the client status by a loan type identifier. Passing null for loanType sends
        /// LoanType as NULL, and the procedure alone decides whether that means every type.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetClientStatusbyType_Result> JALRINEX_SP_GetClientStatusbyType(Nullable<int> clientId, Nullable<int> loanType)
        {
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            var loanTypeParameter = loanType.HasValue ?
                new ObjectParameter("LoanType", loanType) :
                new ObjectParameter("LoanType", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetClientStatusbyType_Result>("JALRINEX_SP_GetClientStatusbyType", clientIdParameter, loanTypeParameter);
        }
    
        /// <summary>
        /// The message argument is an output parameter that the caller creates and that is passed
        /// through unchanged. The caller must give it the name and type the model maps for this
        /// procedure. Entity Framework fills message.Value only after the returned
        /// ObjectResult&lt;string&gt; has been read to the end, so read the results before
        /// inspecting the message.
        /// </summary>
        public virtual ObjectResult<string> JALRINEX_SP_ReverseTransaction(Nullable<int> transactionRecordId, Nullable<int> modifiedBy, string reversalNotes, ObjectParameter message)
        {
            var transactionRecordIdParameter = transactionRecordId.HasValue ?
                new ObjectParameter("TransactionRecordId", transactionRecordId) :
                new ObjectParameter("TransactionRecordId", typeof(int));
    
            var modifiedByParameter = modifiedBy.HasValue ?
                new ObjectParameter("ModifiedBy", modifiedBy) :
                new ObjectParameter("ModifiedBy", typeof(int));
    
            // A null note is sent as a typed NULL string rather than an empty string.
            var reversalNotesParameter = reversalNotes != null ?
                new ObjectParameter("ReversalNotes", reversalNotes) :
                new ObjectParameter("ReversalNotes", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("JALRINEX_SP_ReverseTransaction", transactionRecordIdParameter, modifiedByParameter, reversalNotesParameter, message);
        }
    
        /// <summary>
        /// Result-returning counterpart of JALRINEX_SP_GetClientStatusARDetail: the rows are
        /// materialized as the mapped result type and streamed under the same single-enumeration
        /// rule.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetClientStatusARDetail1_Result> JALRINEX_SP_GetClientStatusARDetail1(Nullable<int> clientId)
        {
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetClientStatusARDetail1_Result>("JALRINEX_SP_GetClientStatusARDetail1", clientIdParameter);
        }
    
        /// <summary>
        /// A null customerId sends CustomerId as NULL. The returned ObjectResult must be read, or
        /// disposed, before the context issues another command on the same connection.
        /// </summary>
        public virtual ObjectResult<JALRINEX_SP_GetCustomerStatementReportData_Result> JALRINEX_SP_GetCustomerStatementReportData(Nullable<int> customerId)
        {
            var customerIdParameter = customerId.HasValue ?
                new ObjectParameter("CustomerId", customerId) :
                new ObjectParameter("CustomerId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<JALRINEX_SP_GetCustomerStatementReportData_Result>("JALRINEX_SP_GetCustomerStatementReportData", customerIdParameter);
        }
    
        /// <summary>
        /// Returns the affected-row count reported for the insert procedure. A DateTime value is
        /// passed as given, including its time of day, because nothing here truncates it to a date.
        /// A null date sends Date as a typed NULL.
        /// </summary>
        public virtual int JALRINEX_Sp_InsertClientEstimatedFee(Nullable<System.DateTime> date)
        {
            var dateParameter = date.HasValue ?
                new ObjectParameter("Date", date) :
                new ObjectParameter("Date", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_Sp_InsertClientEstimatedFee", dateParameter);
        }
    
        /// <summary>
        /// Participant counterpart of the client estimated-fee insert, with the same Date handling
        /// and the same affected-row-count result.
        /// </summary>
        public virtual int JALRINEX_Sp_InsertParticipantEstimatedFee(Nullable<System.DateTime> date)
        {
            var dateParameter = date.HasValue ?
                new ObjectParameter("Date", date) :
                new ObjectParameter("Date", typeof(System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_Sp_InsertParticipantEstimatedFee", dateParameter);
        }
    
        /// <summary>
        /// Runs the verified-status procedure for one batch. It shares the BatchId parameter
        /// pattern of the credit wrappers and returns only the affected-row count, or -1 when the
        /// procedure suppresses row counts.
        /// </summary>
        public virtual int JALRINEX_SP_InvoiceVerifiedStatusUpdate(Nullable<int> batchId)
        {
            var batchIdParameter = batchId.HasValue ?
                new ObjectParameter("BatchId", batchId) :
                new ObjectParameter("BatchId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("JALRINEX_SP_InvoiceVerifiedStatusUpdate", batchIdParameter);
        }
    }
}
