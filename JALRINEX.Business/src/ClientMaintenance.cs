/*
 * Validates, builds and stores client maintenance transactions, and prepares the models and lookup
 * lists used to start or edit them. Save checks the maintenance type, the sub-loan and, for type
 * 12, the control number. SetClientMaintenanceSetup then maps the request into a header plus at
 * most one kind of child record chosen by MaintenanceTypeId, attaches documents, invoices and
 * notes to the setup model, and Repository.Save stores it all. The ErrorMessage field carries a
 * failed build's reason back to Save. GetbyId turns a stored cash or on-account cash entry into a
 * new on-account cash model that points back to it, and GetContingentFundingbyId prefills a
 * funding model from a contingent liability; both produce input for later Save calls.
 */
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public class ClientMaintenanceBusiness : BaseBusiness, IClientMaintenance
    {

        /// <summary>
        /// Main store for maintenance headers. The constructor also hangs several other
        /// repositories off this instance, so it must be assigned before those lines run.
        /// </summary>
        public IClientMaintenanceRepository Repository { get; set; }
        public IClientMaintenanceTypeRepository TypeRepository { get; set; }
        public IClientDetailRepository ClientRepository { get; set; }
        public ISubLoanSetupRepository SubLoanRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IMasterClientSetupRepository ClientSetupRepository { get; set; }
        /// <summary>
        /// The constructor puts this same instance on Repository.ClientCashRepository, so both
        /// paths use one object.
        /// </summary>
        public IClientCashRepository ClientCashRepository { get; set; }
        public IChargeBackCodeRepository ChargeBackCodeRepository { get; set; }
        /// <summary>
        /// Used only to read existing documents; new documents travel to Repository.Save inside the
        /// setup model.
        /// </summary>
        public IDocumentRepository DocRepository { get; set; }

        /// <summary>
        /// Shared with Repository.ClientOnAccountCashRepository by the constructor's chained
        /// assignment.
        /// </summary>
        public IClientOnAccountCashRepository OnAccountCashRepository { get; set; }
        public INonFactoredRepository ReasonCodeRepository { get; set; }
        /// <summary>
        /// Checks control numbers, updates contingent status during a funding build, generates the
        /// contingent PDF and loads contingent funding data.
        /// </summary>
        public IContingentLiability ContingentLiability { get; set; }
        public ILoanTypeRepository LoanTypeRepository { get; set; }
        /// <summary>
        /// Also assigned to Repository.ClientEstimatedFeeRepository in the constructor.
        /// </summary>
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public IClientStatusRepository ClientStatusRepository { get; set; }


        

        /// <summary>
        /// Set only in the charge-back branch of SetClientMaintenanceSetup and read by Save after a
        /// null build. Nothing clears it between calls, so it keeps the last value written.
        /// </summary>
        private string ErrorMessage = string.Empty;
        /// <summary>
        /// Takes every collaborator by injection. Some go only onto this class, some (invoice,
        /// eligibility, transaction, notes history, workflow, document) only onto Repository, and a
        /// few onto both.
        /// </summary>
        public ClientMaintenanceBusiness(
            INonFactoredRepository reasonCodeRepository,
            IClientMaintenanceRepository repository,
            IClientMaintenanceTypeRepository typeRepository,
            IClientDetailRepository clientRepository,
            ISubLoanSetupRepository subLoanRepository,
            IWorkFlowTransactionRepository workFlowRepository,
            IDocumentRepository documentRepository,
            IInvoiceRepository invoiceRepository,
            IClientEligibilityRepository clientEligibilityRepository,
            IClientOnAccountCashRepository onAccountCashRepository,
            ITransactionReportRepository transactionRepository,
            IMasterClientSetupRepository masterClientSetupRepositroy,
            IClientCashRepository clientCashRepository,
            IChargeBackCodeRepository chargeBackCodeRepository,
            IDocumentRepository docRepository
            , IContingentLiability contingentLiability,
            IClientStatusRepository clientStatusRepository,
             ILoanTypeRepository loanTypeRepository,
             IClientEstimatedFeeRepository clientEstimatedFeeRepository,
             INotesHistoryRepository notesHistoryRepository
            )
        {
            // Repository is assigned first because the lines after it set properties on it;
            // running them earlier would dereference an unassigned property.
            this.Repository = repository;
            this.TypeRepository = typeRepository;
            this.ClientRepository = clientRepository;
            this.SubLoanRepository = subLoanRepository;
            this.Repository.WorkFlowRepository = workFlowRepository;
            this.Repository.DocumentRepository = documentRepository;
            this.Repository.InvoiceRepository = invoiceRepository;
            this.Repository.ClientEligibilityRepository = clientEligibilityRepository;
            this.Repository.TransactionRepository = transactionRepository;
            this.Repository.NotesHistoryRepository = notesHistoryRepository;
            ClientSetupRepository = masterClientSetupRepositroy;
            // The chained assignment stores the right-hand value in Repository's property first
            // and then in this class's property, so both hold the same instance.
            ClientCashRepository = Repository.ClientCashRepository = clientCashRepository;
            ChargeBackCodeRepository = chargeBackCodeRepository;
            DocRepository = docRepository;
            OnAccountCashRepository = Repository.ClientOnAccountCashRepository = onAccountCashRepository;
            ReasonCodeRepository = reasonCodeRepository;
            this.ContingentLiability = contingentLiability;
            ClientStatusRepository = clientStatusRepository;
            LoanTypeRepository = loanTypeRepository;
            ClientEstimatedFeeRepository = Repository.ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
        }
        /// <summary>
        /// Returns Status 1 with the stored id on success. Every rejection or failure returns
        /// Status 0 with a message, and Id is 0 whenever the check at 112 fails.
        /// </summary>
        public ResponseModel Save(ClientMaintenanceModel model)
        {
            var response = new ResponseModel();
            int savedId = 0;
            var transactionNumber = string.Empty;

            // Each check returns at once on failure, in this order, so nothing is built, no
            // contingent status is touched and nothing is saved until all pass.
            if (!TypeRepository.IsMaintenanceType(model.MaintenanceTypeId))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.MaintenanceTypeNotExists, Status = 0 };
            }
            // Rejects a client number for which the sub-loan lookup returns no rows.
            if (SubLoanRepository.GetSubLoanforClientbyNo(model.ClientNo).Count() == 0)
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.XX, Status = 0 };
            }
            // The && short-circuits, so model.ContingentLiability is read only for type 12, and
            // for that type it must be non-null. Its existing Id is passed with the control number
            // to the duplicate check.
            if (model.MaintenanceTypeId == 12 && ContingentLiability.IsControlNumberPresent(model.ContingentLiability.Id, model.ContingentLiability.ControlNumber))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.ControlNumberExists, Status = 0 };
            }
            // IsSubloanValid pairs the chosen sub-loan setup with the client id. The build and the
            // save happen only inside this branch.
            if (SubLoanRepository.IsSubloanValid(model.SubLoanSetupId, model.ClientId))
            {
                var details = SetClientMaintenanceSetup(model);
                // A null result comes only from the charge-back branch of
                // SetClientMaintenanceSetup, which writes ErrorMessage before returning null, so
                // the message returned here is the one that build set.
                if (details == null)
                {
                    return new ResponseModel() { Id = 0, Message = ErrorMessage, Status = 0 };
                }
                // The transaction number was generated when the header was mapped and is kept for
                // the success message.
                transactionNumber = details.ClientMaintenance.TransactionNo;
                // SubLoanType is filled here, after the build, because SetClientMaintenanceSetup
                // does not set it.
                details.SubLoanType = SubLoanRepository.GetSubLoanSetupTypeId(model.SubLoanSetupId);
                // Receives the whole setup, including header, child record, documents, invoices,
                // short-pay percentage and note. A returned id of 0 or less is treated as a
                // failure below.
                savedId = Repository.Save(details);
            }
            else {
                return new ResponseModel() { Id = 0, Message = "Subloan is invalid.", Status = 0 };
            }
            if (savedId > 0)
            {
                // For a new entry (model.Id 0), the message is "Client Maintenance " plus the
                // Saved resource plus " for the Transaction " and the number. A non-zero Id swaps
                // in the Updated resource instead.
                response = new ResponseModel()
                {
                    Id = savedId,
                    Message = "Client Maintenance " + (model.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated) + " for the Transaction " + transactionNumber,
                    Status = 1
                };
            }
            else
            {
                response = new ResponseModel()
                {
                    Id = savedId,
                    Message = "Error Saving Client Maintenance ",
                    Status = 0
                };
            }

            return response;
        }

        /// <summary>
        /// Builds the maintenance header and the child record for the requested type. Each map
        /// uses its own mapper, configured just before it runs. An unmatched type, or a transfer
        /// with a null ClientTransfer, yields a header
        /// with no child record.
        /// </summary>
        private ClientMaintenanceSetupModel SetClientMaintenanceSetup(ClientMaintenanceModel model)
        {
            // Documents, Invoices, ShortPayPercentage and Notes are filled only by the branches
            // that need them. Every other member keeps the value a new setup model starts with.
            var details = new ClientMaintenanceSetupModel();
            // UseValue arguments are evaluated when this configuration lambda runs, so the
            // timestamps and the number from GetTransactionNo(model.ClientId) are taken once, at
            // this point.
            var headerMapper = new MapperConfiguration(x =>
            {
                x.CreateMap<ClientMaintenanceModel, JALRINEX.Models.ClientMaintenance>()
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.TransactionDate, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.TransactionNo, y => y.UseValue(Repository.GetTransactionNo(model.ClientId)));
            }).CreateMapper();
            // The header is mapped now, with its own mapper configuration.
            var clienMaintenance = headerMapper.Map<ClientMaintenanceModel, JALRINEX.Models.ClientMaintenance>(model, new JALRINEX.Models.ClientMaintenance());

            // At most one branch runs, picked by MaintenanceTypeId. Each builds a mapper for its
            // own pair of types and adds the mapped record to the matching collection on the
            // header.
            if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.Funding)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // Funding records start active at the FundingPhase1 workflow rule and carry
                    // the header's CreatedBy.
                    x.CreateMap<ClientFundingModel, ClientFunding>()
                    .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                        .ForMember(y => y.WorkFlowRuleId, y => y.UseValue((int)GlobalEnums.WorkFlowRule.FundingPhase1))
                        .ForMember(y => y.IsActive, y => y.UseValue(true));
                }).CreateMapper();

                var fundingMapped = mapper.Map<ClientFundingModel, ClientFunding>(model.ClientFunding, new ClientFunding());
                clienMaintenance.ClientFundings.Add(fundingMapped);
                // The contingent status is updated right here, before Save calls Repository.Save
                // and whatever that returns. For example, ContingentId 7 with funding 500 against
                // a liability of 800 triggers the update, while funding 900 or a ContingentId of 0
                // does not.
                if (model.ClientFunding.IsContingentType)
                {
                    if (model.ClientFunding.ContingentId > 0 && model.ClientFunding.FundingAmount <= model.ClientFunding.ContingentLiabilityAmount)
                    {
                        // CreatedBy is copied onto the request's funding model because that model,
                        // not the mapped entity, is what UpdateContingetStatus receives.
                        model.ClientFunding.CreatedBy = model.CreatedBy;
                        ContingentLiability.UpdateContingetStatus(model.ClientFunding);
                    }


                }
            }
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.CashApplication)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // A signed NonFactoredCash is split in two. For example, 40 gives
                    // NonFactoredCash 40 and Discount 0, -25 gives NonFactoredCash 0 and Discount
                    // -25, and 0 sets both to 0.
                    x.CreateMap<ClientCashModel, ClientCash>()
                        .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.NonFactoredCash, y => y.UseValue(model.ClientCash.NonFactoredCash > 0 ? model.ClientCash.NonFactoredCash : 0))
                        .ForMember(y => y.Discount, y => y.UseValue(model.ClientCash.NonFactoredCash < 0 ? model.ClientCash.NonFactoredCash : 0))
                        .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                        .ForMember(y => y.IsActive, y => y.UseValue(true));
                }).CreateMapper();
                var cashMapped = mapper.Map<ClientCashModel, ClientCash>(model.ClientCash, new ClientCash());
                clienMaintenance.ClientCashes.Add(cashMapped);
                // DocumentList must be non-null because Count() is called on it. Each file string
                // is decoded from just after its first comma, so "header,payload" decodes only
                // payload. A string with no comma is decoded whole, because IndexOf gives -1 and
                // the substring starts at 0.
                if (model.ClientCash.DocumentList.Count() > 0)
                {
                    var documents = new List<Document>();
                    foreach (var document in model.ClientCash.DocumentList)
                    {
                        documents.Add(new Document()
                        {
                            DocumentTypeId = (int)GlobalEnums.DocumentType.CashDocument,
                            Description = "Cash Supporting Document",
                            FileName = document.FileName,
                            FileData = Convert.FromBase64String(document.FileData.Substring(document.FileData.IndexOf(',') + 1)),
                            IsActive = true,
                            CreatedBy = model.CreatedBy,
                            CreatedOn = DateTimeOffset.Now
                        });
                    }
                    // Documents is assigned only when at least one file was uploaded.
                    details.Documents = documents;
                }
                if (model.ClientCash.InvoiceList.Count() > 0)
                {
                    var invoices = new List<Invoice>();
                    foreach (var item in model.ClientCash.InvoiceList)
                    {
                        // Only the id, amounts, creator and a paid date of now are set, so every
                        // other invoice field keeps its default in what is passed to
                        // Repository.Save.
                        invoices.Add(new Invoice()
                        {
                            Id = item.Id,
                            InvoiceAmount = item.InvoiceAmount,
                            PaidAmount = item.PaidAmount,
                            CreatedBy = model.CreatedBy,
                            PaidDate = DateTimeOffset.Now
                        });
                    }
                    // The client's short-pay percentage is fetched only when invoices are present,
                    // and it travels with them in the setup model.
                    details.ShortPayPercentage = ClientSetupRepository.GetShortPayPercentage(model.ClientId);
                    details.Invoices = invoices;
                }
                // A note is recorded only for non-empty text, typed as a client cash note.
                if (!string.IsNullOrEmpty(model.ClientCash.Notes))
                {
                    NotesHistory notesHistory = new NotesHistory();
                    notesHistory.Notes = model.ClientCash.Notes;
                    notesHistory.TypeId = (int)GlobalEnums.NotesType.ClientCash;
                    notesHistory.CreatedBy = model.CreatedBy;
                    notesHistory.CreatedOn = DateTimeOffset.Now;
                    details.Notes = notesHistory;
                }
            }
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ChargeBackDilutive ||
                model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ChargeBackNonDilutive)
            {
                // The returned bool is the only validity flag used below.
                var isValidChargeBackCode = ChargeBackCodeRepository.GetChargeBackCodeByNameOrId(model.ClientChargeBack.ChargeBackCodeId, "");
                if (!isValidChargeBackCode || model.ClientChargeBack.ChargeBackInvoiceList.Count() == 0)
                {
                    // When both checks fail, the charge-back code message is assigned second, so
                    // that is the one Save reports.
                    if (model.ClientChargeBack.ChargeBackInvoiceList.Count() == 0) { ErrorMessage = JALRINEXResources.InvoiceShouldNotEmpty; }
                    if (!isValidChargeBackCode) { ErrorMessage = JALRINEXResources.ChargeBackCodeNotExists; }
                    // Returning null is how Save learns the build failed. In this case the header
                    // and its collections are discarded.
                    details = null;
                    return null;
                }
                var mapper = new MapperConfiguration(x =>
                {
                    x.CreateMap<ClientChargeBackModel, ClientChargeBack>()
                    .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                    .ForMember(y => y.WorkFlowRuleId, y => y.UseValue((int)GlobalEnums.WorkFlowRule.ClientChargeBackPhase1))
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.IsActive, y => y.UseValue(true));
                }).CreateMapper();
                var chargeMapped = mapper.Map<ClientChargeBackModel, ClientChargeBack>(model.ClientChargeBack, new ClientChargeBack());
                // The Dilutive maintenance type gives the Dilutive charge-back type.
                // ChargeBackNonDilutive, the only other type that reaches this branch, gives
                // NonDilutive.
                chargeMapped.ChargeBackTypeId = model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ChargeBackDilutive ? (int)GlobalEnums.ChargeBackType.Dilutive : (int)GlobalEnums.ChargeBackType.NonDilutive;
                clienMaintenance.ClientChargeBacks.Add(chargeMapped);
                // The guard above has already returned on an empty list, so in this branch the
                // block always runs.
                if (model.ClientChargeBack.ChargeBackInvoiceList.Count() > 0)
                {
                    var invoices = new List<Invoice>();
                    foreach (var item in model.ClientChargeBack.ChargeBackInvoiceList)
                    {
                        // Every linked invoice gets IsChargeBack false, and ChargeBackId is taken
                        // from the mapped charge-back as it stands now, before anything has been
                        // stored.
                        invoices.Add(new Invoice()
                        {
                            Id = item.Id,
                            InvoiceNo = item.InvoiceNo,
                            InvoiceDate = item.InvoiceDate,
                            CustomerId = item.CustomerId,
                            InvoiceAmount = item.InvoiceAmount,
                            PaidAmount = item.PaidAmount,
                            CreatedBy = model.CreatedBy,
                            PaidDate = DateTimeOffset.Now,
                            IsChargeBack = false,
                            ChargeBackId = chargeMapped.Id
                        });
                    }
                    details.Invoices = invoices;
                }
            }
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.CollateralAdjustment)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // Only CreatedBy and CreatedOn are overridden; the other members are copied by
                    // AutoMapper's name matching.
                    x.CreateMap<ClientCollateralAdjustmentModel, ClientCollateralAdjustment>()
                     .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now));
                }).CreateMapper();
                var collatreralMapped = mapper.Map<ClientCollateralAdjustmentModel, ClientCollateralAdjustment>(model.CollateralAdjustment, new ClientCollateralAdjustment());
                clienMaintenance.ClientCollateralAdjustments.Add(collatreralMapped);
            }
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // Same as the collateral mapping, but the record is also forced active.
                    x.CreateMap<ClientLoanAdjustMentModel, ClientLoanAdjustment>()
                    .ForMember(y => y.IsActive, y => y.UseValue(true))
                     .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now));
                }).CreateMapper();
                var loanMapped = mapper.Map<ClientLoanAdjustMentModel, ClientLoanAdjustment>(model.LoanAdjustment, new ClientLoanAdjustment());
                clienMaintenance.ClientLoanAdjustments.Add(loanMapped);

            }
            else if (model.MaintenanceTypeId == Convert.ToInt32(GlobalEnums.ClientMaintenanceType.Eligibility))
            {
                var eligibilityMapped = new List<ClientEligibility>();
                // The null test sits in the loop condition, so a missing ClientEligibility leaves
                // an empty list rather than throwing. When ClientEligibility is present,
                // selectedinvoices must be non-null.
                for (int i = 0;null!= model.ClientEligibility && i <model.ClientEligibility.selectedinvoices.Count();i++) {

                    var eligibility  =new ClientEligibility();
                    eligibility.InvoiceId = model.ClientEligibility.selectedinvoices[i].InvoiceId;
                    eligibility.CustomerId = model.ClientEligibility.selectedinvoices[i].CustomerId;
                    // The eligibility flag and the ineligibility reason are shared by all selected
                    // invoices, while the previous reason comes from each invoice.
                    eligibility.IsEligible = model.ClientEligibility.IsEligible;
                    eligibility.InEligibleId = model.ClientEligibility.InEligibleId;
                    eligibility.OldInEligibleId =model.ClientEligibility.selectedinvoices[i].OldInEligibleId;
                    eligibility.CreatedBy = model.ClientEligibility.CreatedBy;
                    eligibility.CreatedOn = DateTimeOffset.Now;
                    eligibilityMapped.Add(eligibility);
                }
                clienMaintenance.ClientEligibilities = eligibilityMapped;
            }
            else if (model.MaintenanceTypeId == Convert.ToInt32(GlobalEnums.ClientMaintenanceType.TermChange))
            {
                var termsMapped = new List<InvoiceTermChange>();
                // Uses the same null-safe loop as eligibility, so a missing TermChange gives an
                // empty list.
                for (int i = 0; null!= model.TermChange && i < model.TermChange.selectedinvoices.Count(); i++)
                {
                    var term = new InvoiceTermChange();
                    term.InvoiceId = model.TermChange.selectedinvoices[i].InvoiceId;
                    // The invoice's current due date is kept beside the single requested date that
                    // applies to all selected invoices.
                    term.DueDate = model.TermChange.selectedinvoices[i].DueDate;
                    term.ClientId = model.TermChange.ClientId;
                    term.RequestedDueDate = model.TermChange.DueDate;
                    term.Notes = model.TermChange.Notes;
                    // This second assignment overwrites the value from TermChange, so the header's
                    // ClientId is the one stored.
                    term.ClientId = model.ClientId;
                    term.IsActive = true;
                    // Each term change starts active and unapproved, with the request time
                    // recorded separately from CreatedOn.
                    term.IsApproved = false;
                    term.CreatedBy = model.TermChange.CreatedBy;
                    term.CreatedOn = DateTimeOffset.Now;
                    term.DateRequested = DateTimeOffset.Now;
                    termsMapped.Add(term);
                }
                clienMaintenance.InvoiceTermChanges = termsMapped;
            }
            else if (model.MaintenanceTypeId == Convert.ToInt32(GlobalEnums.ClientMaintenanceType.Transfer)
                && model.ClientTransfer != null)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // Transfers start active and unapproved.
                    x.CreateMap<ClientTransferModel, ClientTransfer>()
                    .ForMember(y => y.IsActive, y => y.UseValue(true))
                    .ForMember(y => y.IsApproved, y => y.UseValue(false))
                     .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now));
                }).CreateMapper();
                var clientMapped = mapper.Map<ClientTransferModel, ClientTransfer>(model.ClientTransfer, new ClientTransfer());
                clienMaintenance.ClientTransfers.Add(clientMapped);
            }
            // NonFactoring credit and debit
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.OnAccountCash)
            {

                var mapper = new MapperConfiguration(x =>
                {
                    // Uses the same positive/negative split of NonFactoredCash as cash
                    // application. Id is forced to 0 instead of copied from the model, and
                    // IsNonFactoredApproved starts false.
                    x.CreateMap<ClientCashModel, ClientOnAccountCash>()
                        .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.NonFactoredCash, y => y.UseValue(model.ClientCash.NonFactoredCash > 0 ? model.ClientCash.NonFactoredCash : 0))
                        .ForMember(y => y.Discount, y => y.UseValue(model.ClientCash.NonFactoredCash < 0 ? model.ClientCash.NonFactoredCash : 0))
                        .ForMember(y => y.Id, y => y.UseValue(0))
                        .ForMember(y => y.IsActive, y => y.UseValue(true))
                        .ForMember(y => y.IsNonFactoredApproved, y => y.UseValue(false))
                        .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now));
                }).CreateMapper();
                var cashMapped = mapper.Map<ClientCashModel, ClientOnAccountCash>(model.ClientCash, new ClientOnAccountCash());
                clienMaintenance.ClientOnAccountCashes.Add(cashMapped);

                // Unlike the cash application branch, Documents is always assigned here, possibly
                // as an empty list, because existing documents are merged into it below.
                List<Document> documents = new List<Document>();
                // Supporting Documents
                if (model.ClientCash.DocumentList.Count() > 0)
                {
                    foreach (var document in model.ClientCash.DocumentList)
                    {

                        documents.Add(new Document()
                        {
                            DocumentTypeId = (int)GlobalEnums.DocumentType.OnAccountCashDocumnet,
                            Description = "Cash Supporting Document",
                            FileName = document.FileName,
                            FileData = Convert.FromBase64String(document.FileData.Substring(document.FileData.IndexOf(',') + 1)),
                            IsActive = true,
                            CreatedBy = model.CreatedBy,
                            CreatedOn = DateTimeOffset.Now
                        });
                    }

                }
                // Documents of the originating cash entry
                foreach (var doc in DocRepository.GetDocumentList(model.ClientCash.ParentId == 0 ? (int)GlobalEnums.DocumentType.CashDocument : (int)GlobalEnums.DocumentType.OnAccountCashDocumnet, model.ClientCash.ParentId == 0 ? model.ClientCash.Id : model.ClientCash.ParentId))
                {

                    // Each existing document is re-added as a new on-account document that reuses
                    // the stored bytes and records the current user as creator.
                    documents.Add(new Document()
                    {
                        DocumentTypeId = (int)GlobalEnums.DocumentType.OnAccountCashDocumnet,
                        Description = "Cash Supporting Document",
                        FileName = doc.FileName,
                        FileData = doc.FileData,
                        IsActive = true,
                        CreatedBy = model.CreatedBy,
                        CreatedOn = DateTimeOffset.Now
                    });
                }

                details.Documents = documents;

                if (model.ClientCash.InvoiceList.Count() > 0)
                {
                    var invoices = new List<Invoice>();
                    foreach (var item in model.ClientCash.InvoiceList)
                    {
                        invoices.Add(new Invoice()
                        {
                            Id = item.Id,
                            InvoiceAmount = item.InvoiceAmount,
                            PaidAmount = item.PaidAmount,
                            CreatedBy = model.CreatedBy,
                            PaidDate = DateTimeOffset.Now
                        });
                    }
                    // As in cash application, the short-pay percentage is fetched only when
                    // invoices are present.
                    details.ShortPayPercentage = ClientSetupRepository.GetShortPayPercentage(model.ClientId);
                    details.Invoices = invoices;
                }
                if (!string.IsNullOrEmpty(model.ClientCash.Notes))
                {
                    NotesHistory notesHistory = new NotesHistory();
                    notesHistory.Notes = model.ClientCash.Notes;
                    // The note is typed as an on-account cash note, unlike the client cash type
                    // used in the cash branch.
                    notesHistory.TypeId = (int)GlobalEnums.NotesType.OnAccountCash;
                    notesHistory.CreatedBy = model.CreatedBy;
                    notesHistory.CreatedOn = DateTimeOffset.Now;
                    details.Notes = notesHistory;
                }

            }
            /* Maturity Payment Code */
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.MaturityPayment)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // Maturity payments are stamped with creator and time and forced active.
                    x.CreateMap<ClientMaturityPaymentModel, ClientMaturityPayment>()
                        .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                        .ForMember(y => y.IsActive, y => y.UseValue(true));
                }).CreateMapper();
                var cashMapped = mapper.Map<ClientMaturityPaymentModel, ClientMaturityPayment>(model.ClientMaturityPayment, new ClientMaturityPayment());
                clienMaintenance.ClientMaturityPayments.Add(cashMapped);
                // Documents are decoded with the same after-first-comma rule and assigned only
                // when present.
                if (model.ClientMaturityPayment.DocumentList.Count() > 0)
                {
                    var documents = new List<Document>();
                    foreach (var document in model.ClientMaturityPayment.DocumentList)
                    {
                        documents.Add(new Document()
                        {
                            DocumentTypeId = (int)GlobalEnums.DocumentType.MaturityPaymentDocument,
                            Description = "Maturity Payment Document",
                            FileName = document.FileName,
                            FileData = Convert.FromBase64String(document.FileData.Substring(document.FileData.IndexOf(',') + 1)),
                            IsActive = true,
                            CreatedBy = model.CreatedBy,
                            CreatedOn = DateTimeOffset.Now
                        });
                    }
                    details.Documents = documents;
                }
                // Unlike the cash branches, no short-pay percentage is fetched and no note is
                // recorded for maturity payments.
                if (model.ClientMaturityPayment.InvoiceList.Count() > 0)
                {
                    var invoices = new List<Invoice>();
                    foreach (var item in model.ClientMaturityPayment.InvoiceList)
                    {
                        invoices.Add(new Invoice()
                        {
                            Id = item.Id,
                            InvoiceAmount = item.InvoiceAmount,
                            PaidAmount = item.PaidAmount,
                            CreatedBy = model.CreatedBy,
                            PaidDate = DateTimeOffset.Now
                        });
                    }
                    details.Invoices = invoices;
                }
            }
            else if (model.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ContingentLiability)
            {
                var mapper = new MapperConfiguration(x =>
                {
                    // New contingent liabilities start active at the ContingentNew workflow rule.
                    x.CreateMap<ContingentLiabilityModel, JALRINEX.Models.ContingentLiability>()
                        .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                        .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                        .ForMember(y => y.WorkFlowRuleId, y => y.UseValue((int)GlobalEnums.WorkFlowRule.ContingentNew))
                        .ForMember(y => y.IsActive, y => y.UseValue(true));
                }).CreateMapper();
                var ContingentLiabilityMapped = mapper.Map<ContingentLiabilityModel, JALRINEX.Models.ContingentLiability>(model.ContingentLiability, new JALRINEX.Models.ContingentLiability());
                clienMaintenance.ContingentLiabilities.Add(ContingentLiabilityMapped);
                var documents = new List<Document>();
                // The list always starts with a PDF produced by generateContingentDoc. Its file
                // name joins "ContingentLiability-", the current date as two-digit month, day and
                // four-digit year separated by dashes, "-", the client name and ".pdf".
                documents.Add(new Document()
                {
                    DocumentTypeId = (int)GlobalEnums.DocumentType.ContingentLiabilityDocument,
                    Description = "Contingent Liability Generated Documents",
                    FileName = "ContingentLiability-" + DateTime.Now.ToString("MM-dd-yyyy") + "-" + model.ContingentLiability.ClientName + ".pdf",
                    FileData = ContingentLiability.generateContingentDoc(model.ContingentLiability),
                    IsActive = true,
                    CreatedBy = model.CreatedBy,
                    CreatedOn = DateTimeOffset.Now
                });


                // Uploaded supporting files follow the generated PDF, decoded with the same
                // after-first-comma rule and stored under the same document type.
                if (model.ContingentLiability.SupportingDocumentList.Count() > 0)
                {
                    foreach (var document in model.ContingentLiability.SupportingDocumentList)
                    {
                        documents.Add(new Document()
                        {
                            DocumentTypeId = (int)GlobalEnums.DocumentType.ContingentLiabilityDocument,
                            Description = "Contingent Liability Documents",
                            FileName = document.FileName,
                            FileData = Convert.FromBase64String(document.FileData.Substring(document.FileData.IndexOf(',') + 1)),
                            IsActive = true,
                            CreatedBy = model.CreatedBy,
                            CreatedOn = DateTimeOffset.Now
                        });
                    }
                }
                details.Documents = documents;
            }
            // The header is attached last, so it carries whatever the branch added. A type that
            // matched no branch still gets a header whose child collections hold nothing added
            // here.
            details.ClientMaintenance = clienMaintenance;

            return details;
        }
        public ClientMaintenanceLookupModel GetLookup()
        {
            // Actions are the active maintenance types in repository order, with the id as a
            // string value. Clients are active, at the ClientApproved workflow rule, and sorted by
            // company name.
            var lookups = new ClientMaintenanceLookupModel()
            {
                ActionList = TypeRepository.Get().Where(x => x.IsActive).Select(action => new BaseLookup() { value = action.Id.ToString(), text = action.MaintenanceType }),
                ClientList = ClientRepository.Get().Where(x => x.IsActive && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.ClientApproved).Select(client => new BaseLookup() { value = client.Id.ToString(), text = client.CompanyName }).OrderBy(x => x.text)
            };
            return lookups;
        }
        public ClientMaintenanceLookupModel GetLookup(int userId)
        {
            var lookups = new ClientMaintenanceLookupModel()
            {
                ActionList = TypeRepository.GetClientMaintenanceLookupbyUser(userId),
                ClientList = ClientRepository.Get().Where(x => x.IsActive && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.ClientApproved).Select(client => new BaseLookup() { value = client.Id.ToString(), text = client.CompanyName }).OrderBy(x => x.text)
            };
            return lookups;
        }
        /// <summary>
        /// This and the next two methods pass straight through to SubLoanRepository without
        /// changing the result.
        /// </summary>
        public ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan)
        {
            return SubLoanRepository.GetSubLoanforClient(clientId, isMasterLoan);
        }
        public ClientMaintenanceClientLookupModel GetSubLoanbyClientNo(string clientNo)
        {
            return SubLoanRepository.GetSubLoanbyClientNo(clientNo);
        }
        public IEnumerable<BaseLookup> GetAllSubLoanforClient(int clientid)
        {
            return SubLoanRepository.GetAllSubLoanforClient(clientid);
        }

        public ResultModel GetClientMaintenance(int id)
        {

            // A positive id loads the entry through GetbyId, which prepares it as a new on-account
            // cash entry. Zero or a negative id gives an empty model.
            var details = id > 0 ? GetbyId(id) : new ClientMaintenanceModel();
            var response = new ResultModel() { Data = details };
            // Sorted by display text. For any id other than 0, negative ids included, the entry
            // whose value is "11" is left out.
            var lupMaintenanceList = TypeRepository.Get().Where(x => x.IsActive).Select(action => new BaseLookup() { value = action.Id.ToString(), text = action.MaintenanceType }).OrderBy(x => x.text);
            response.Lookups.Add("ActionList", id != 0 ? lupMaintenanceList.Where(x => x.value != "11") : lupMaintenanceList);
            response.Lookups.Add("ClientList", ClientRepository.Get().Where(x => x.IsActive && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.ClientApproved).Select(client => new BaseLookup() { value = client.Id.ToString(), text = client.CompanyName }).OrderBy(x => x.text));
            // ReceivedFrom and ReasonCode are added only when the model is non-null.
            if (details != null)
            {
                // Built from the enum itself: text is the member name and value is its integer as
                // a string, sorted by name.
                response.Lookups.Add("ReceivedFrom", Enum.GetValues(typeof(GlobalEnums.ReceivedFrom)).Cast<GlobalEnums.ReceivedFrom>().Select(x => new BaseLookup() { text = x.ToString(), value = Convert.ToInt32(x).ToString() }).OrderBy(x => x.text));
                // Lists only active reason codes, sorted by name.
                response.Lookups.Add("ReasonCode", ReasonCodeRepository.Get().Where(x => x.IsActive).Select(y => new BaseLookup { text = y.ReasonCodeName, value = y.Id.ToString() }).OrderBy(x => x.text));
            }
            return response;
        }

        public ClientMaintenanceModel GetbyId(int id)
        {
            // The stored header must exist, because its MaintenanceTypeId is read below.
            var clientMaintenance = Repository.GetById(id);
            // The stored header becomes the seed of a new on-account cash entry, with type forced
            // to OnAccountCash, date now, number shown as "Auto Generated" and Id 0. When this
            // model goes back through Save, it is treated as new and reported as Saved.
            var maintenanceMapper = new MapperConfiguration(x =>
            {
                x.CreateMap<JALRINEX.Models.ClientMaintenance, ClientMaintenanceModel>()
                    .ForMember(y => y.MaintenanceTypeId, y => y.UseValue(GlobalEnums.ClientMaintenanceType.OnAccountCash))
                    .ForMember(y => y.TransactionDate, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.TransactionNo, y => y.UseValue("Auto Generated"))
                    .ForMember(y => y.Id, y => y.UseValue(0));
            }).CreateMapper();
            var maintenance = maintenanceMapper.Map<JALRINEX.Models.ClientMaintenance, ClientMaintenanceModel>(clientMaintenance, new ClientMaintenanceModel());
            // ClientCash starts as an empty model, so types without a cash branch still return a
            // non-null ClientCash.
            maintenance.ClientCash = new ClientCashModel();
            // Branching uses the stored type, not the OnAccountCash value the mapper wrote onto
            // the model.
            if (clientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.CashApplication)
            {
                // FirstOrDefault can give null, but the configuration below reads cashDetils.Id
                // and UnAppliedCash, so a cash row must exist for this maintenance id.
                var cashDetils = ClientCashRepository.Get(x => x.MaintenanceId == id).FirstOrDefault();
                var mapper = new MapperConfiguration(x =>
                {
                    // CashId points back to the stored cash row, and its remaining unapplied cash
                    // is offered as the check amount. UnAppliedCash, notes, non-factored cash,
                    // reason code and invoice number are cleared for new input.
                    x.CreateMap<ClientCash, ClientCashModel>()
                        .ForMember(y => y.CashId, y => y.UseValue(cashDetils.Id))
                        .ForMember(y => y.CheckAmount, y => y.UseValue(cashDetils.UnAppliedCash))
                        .ForMember(y => y.UnAppliedCash, y => y.UseValue(null))
                        .ForMember(y => y.Notes, y => y.UseValue(string.Empty))
                        .ForMember(y => y.NonFactoredCash, y => y.UseValue(null))
                        .ForMember(y => y.ReasonCodeId, y => y.UseValue(0))
                        .ForMember(y => y.InvoiceNo, y => y.UseValue(string.Empty));
                }).CreateMapper();
                var cashMapped = mapper.Map<ClientCash, ClientCashModel>(cashDetils, new ClientCashModel());
                // Supporting documents are read as cash documents keyed by the mapped model's Id.
                cashMapped.SupportingDocuments = DocRepository.GetClientDocument((int)GlobalEnums.DocumentType.CashDocument, cashMapped.Id);
                maintenance.ClientCash = cashMapped;
            }
            /* Non Factoring credit and debit */
            else if (clientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.OnAccountCash)
            {
                var cashDetils = OnAccountCashRepository.Get(x => x.MaintenanceId == id).FirstOrDefault();
                var mapper = new MapperConfiguration(x =>
                {
                    // Same as the cash branch, except the stored row's Id goes into ParentId. When
                    // this model is saved, SetClientMaintenanceSetup uses that non-zero ParentId
                    // to copy the parent's on-account documents.
                    x.CreateMap<ClientOnAccountCash, ClientCashModel>()
                        .ForMember(y => y.ParentId, y => y.UseValue(cashDetils.Id))
                        .ForMember(y => y.CheckAmount, y => y.UseValue(cashDetils.UnAppliedCash))
                        .ForMember(y => y.UnAppliedCash, y => y.UseValue(null))
                        .ForMember(y => y.Notes, y => y.UseValue(string.Empty))
                        .ForMember(y => y.NonFactoredCash, y => y.UseValue(null))
                        .ForMember(y => y.ReasonCodeId, y => y.UseValue(0))
                        .ForMember(y => y.InvoiceNo, y => y.UseValue(string.Empty));
                }).CreateMapper();
                var cashMapped = mapper.Map<ClientOnAccountCash, ClientCashModel>(cashDetils, new ClientCashModel());
                // Documents are read as on-account cash documents, keyed by the mapped model's Id.
                cashMapped.SupportingDocuments = DocRepository.GetClientDocument((int)GlobalEnums.DocumentType.OnAccountCashDocumnet, cashMapped.Id);
                maintenance.ClientCash = cashMapped;
            }

            return maintenance;
        }
        public ResultModel GetContingentFundingbyId(int maintenanceId, int contingentId)
        {
            var response = new ResultModel();
            // A maintenanceId of 0 or less returns the ResultModel as newly constructed, with no
            // data set and no lookups added.
            if (maintenanceId > 0)
            {
                var fundingDetails = new ContingentFundingInitialiseModel();
                // The model built on the line above is replaced by the repository result, which
                // must be non-null because its fields are read below.
                fundingDetails = ContingentLiability.getContingentByMaintenance(maintenanceId, contingentId);
                // The model is prefilled as a contingent funding for an existing maintenance id.
                // FundingAmount and ContingentLiabilityAmount both take the liability amount, so
                // if it is saved unchanged, the FundingAmount <= ContingentLiabilityAmount test in
                // SetClientMaintenanceSetup passes and, when ContingentId > 0, the contingent
                // status is updated.
                var clientMaintenances = new ClientMaintenanceModel()
                {
                    Id = maintenanceId,
                    MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.Funding,
                    ClientId = fundingDetails.ClientId,
                    LoanTypeName = LoanTypeRepository.GetSubLoanTypeName(fundingDetails.SubloanSetupId),
                    SubLoanSetupId = fundingDetails.SubloanSetupId,
                    ClientFunding = new ClientFundingModel()
                    {
                        Notes = fundingDetails.Notes,
                        FundingAmount = fundingDetails.LiabilityAmount,
                        ContingentLiabilityAmount = fundingDetails.LiabilityAmount,
                        AvailableAmount = ClientStatusRepository.GetARClientStatus(fundingDetails.ClientId).NetAvailable,
                        IsContingentType = true,
                        ContingentId = fundingDetails.ContingentId
                    }
                };
                response.Data = clientMaintenances == null ? new ClientMaintenanceModel() : clientMaintenances;
                // Fee types come from the enum in declaration order, using each member's
                // description as text and its integer as value.
                if (clientMaintenances != null)
                    response.Lookups.Add("FeeTypeList", Enum.GetValues(typeof(GlobalEnums.ClientMaintenanceFeeType))
                                        .Cast<GlobalEnums.ClientMaintenanceFeeType>().Select(x =>
                                        new BaseLookup() { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() }));
                // Sub-loans are requested with isMasterLoan true for the contingent's client.
                response.Lookups.Add("SubLoanList", SubLoanRepository.GetSubLoanforClient(fundingDetails.ClientId, true).LookupList);
            }
            return response;
        }
    }
}
