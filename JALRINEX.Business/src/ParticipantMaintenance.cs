 /*
  * Turns an incoming participant maintenance request into a setup object that the maintenance
  * repository saves, and supplies the lookups the related screens need. Save first builds the
  * setup, which maps the header and then, according to ParticipantMaintenanceTypeId, maps one
  * child record (funding, cash, loan adjustment or transfer) into the header's matching
  * collection. Cash requests also turn uploaded base64 files into documents. Save then stamps the
  * sub-loan type and hands the setup to the repository's Save. The other public methods forward
  * their arguments to a repository.
  */
 using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JALRINEX.Business
{
    public class ParticipantMaintenanceBusiness : BaseBusiness, IParticipantMaintenance
    {
        /// <summary>
        /// Besides its own queries, this instance is handed the workflow, document, invoice,
        /// transaction and estimated-fee repositories in the constructor.
        /// </summary>
        public IParticipantMaintenanceRepository Repository { get; set; }
        public IParticipantMaintenanceTypeRepository TypeRepository { get; set; }
        public IParticipantRepository ParticipantRepository { get; set; }
        public IClientDetailRepository ClientRepository { get; set; }
        public ISubLoanSetupRepository SubLoanRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IMasterClientSetupRepository ClientSetupRepository { get; set; }

        public IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }

        /// <summary>
        /// The maintenance repository must be assigned before the later steps, because several of
        /// them write properties through it; a null repository makes those assignments throw.
        /// </summary>
        public ParticipantMaintenanceBusiness(IParticipantMaintenanceRepository repository, 
            IParticipantMaintenanceTypeRepository typeRepository,
            IParticipantRepository participantRepository, IClientDetailRepository clientRepository, 
            ISubLoanSetupRepository subLoanRepository, IWorkFlowTransactionRepository workFlowRepository, 
            IDocumentRepository documentRepository, IInvoiceRepository invoiceRepository,
            ITransactionReportRepository transactionRepository, IMasterClientSetupRepository masterClientSetupRepositroy,
            IParticipantEstimatedFeeRepository participantEstimatedFeeRepository)
        {
            this.Repository = repository;
            this.TypeRepository = typeRepository;
            this.ParticipantRepository = participantRepository;
            this.ClientRepository = clientRepository;
            this.SubLoanRepository = subLoanRepository;
            // These dependencies are placed on the maintenance repository instance rather than on
            // this class's own properties.
            this.Repository.WorkFlowRepository = workFlowRepository;
            this.Repository.DocumentRepository = documentRepository;
            this.Repository.InvoiceRepository = invoiceRepository;
            this.Repository.TransactionRepository = transactionRepository;
            this.ClientSetupRepository = masterClientSetupRepositroy;
            this.Repository.ParticipantEstimatedFeeRepository = participantEstimatedFeeRepository;
        }
        public ResponseModel Save(ParticipantMaintenanceModel model)
        {
            // The setup is rebuilt from the model on every call, so its CreatedOn values and
            // transaction number are taken fresh each time.
            ParticipantMaintenanceSetupModel result = this.SetParticipantMaintenanceSetup(model);
            // The sub-loan type is looked up from the sub-loan setup id and set after the setup is
            // built.
            result.SubLoanType = this.SubLoanRepository.GetSubLoanSetupTypeId(model.SubLoanSetupId);
            int id = this.Repository.Save(result);
            // The message reads Saved when the incoming Id is 0 and Updated otherwise. Status is
            // always 1, and Id is whatever the repository's Save returns.
            return new ResponseModel { Id = id, Message = "Participant Maintenance " + (model.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), 
                Status =  1 };
        }

        /// <summary>
        /// Exactly one child record is attached for type ids 1 to 4. For any other id the header is
        /// still mapped, and a transaction number is fetched, but setup.ParticipantMaintenance
        /// stays null.
        /// </summary>
        private ParticipantMaintenanceSetupModel SetParticipantMaintenanceSetup(ParticipantMaintenanceModel model)
        {
            var setup = new ParticipantMaintenanceSetupModel();

            // Each call builds its own mapper configuration, so each branch below creates its
            // own mapper before its own Map.
            IMapper mapper = new MapperConfiguration(x => x.CreateMap<ParticipantMaintenanceModel, global::JALRINEX.Models.ParticipantMaintenance>()
             .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
             .ForMember(y => y.TransactionNo, y => y.UseValue(this.Repository.GetTransactionNo(model.ClientId)))).CreateMapper();

            // The transaction number for the client is fetched while the configuration is built,
            // and CreatedOn is fixed to the current time. Both override whatever the incoming
            // model carried.
            var ParticipantMaintenance = mapper.Map<ParticipantMaintenanceModel, global::JALRINEX.Models.ParticipantMaintenance>(model, new global::JALRINEX.Models.ParticipantMaintenance());

            if (model.ParticipantMaintenanceTypeId == 1)
            {
                // Type 1 is funding. The child takes CreatedBy from the parent model rather than
                // its own, and starts on the ParticipantFundingPhase1 workflow rule.
                mapper = new MapperConfiguration(x => x.CreateMap<ParticipantFundingModel, global::JALRINEX.Models.ParticipantFunding>()
                                .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                                .ForMember(y => y.WorkFlowRuleId, y => y.UseValue((int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase1))
                                .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();

                var ParticipantFunding = mapper.Map<ParticipantFundingModel, global::JALRINEX.Models.ParticipantFunding>(model.ParticipantFunding, new global::JALRINEX.Models.ParticipantFunding());

                // The child goes into the header's collection rather than onto the setup, so the
                // setup reaches it only through the header.
                ParticipantMaintenance.ParticipantFundings.Add(ParticipantFunding);
                setup.ParticipantMaintenance = ParticipantMaintenance;
            }
            else if (model.ParticipantMaintenanceTypeId == 2)
            {
                // Type 2 is cash. The record is forced active, with the parent's CreatedBy and the
                // current time.
                mapper = new MapperConfiguration(x => x.CreateMap<ParticipantCashModel, ParticipantCash>()
                    .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.IsActive, y => y.UseValue(true))
                    ).CreateMapper();

                var ParticipantCash = mapper.Map<ParticipantCashModel, global::JALRINEX.Models.ParticipantCash>(model.ParticipantCash, new global::JALRINEX.Models.ParticipantCash());
                ParticipantMaintenance.ParticipantCashes.Add(ParticipantCash);
                setup.ParticipantMaintenance = ParticipantMaintenance;

                // A null DocumentList makes Count throw. When the list is empty, setup.Documents
                // is left unset.
                if (model.ParticipantCash.DocumentList.Count() > 0)
                {
                    var documentCollection = new List<Document>();
                    foreach (var files in model.ParticipantCash.DocumentList)
                    {
                        var document = new Document();

                        // Every uploaded file gets the same fixed document type and description,
                        // whatever its content.
                        document.DocumentTypeId = 14;
                        document.Description = "Participant Cash Supporting Document";
                        document.FileName = files.FileName;
                        // Everything up to and including the first comma is dropped before
                        // decoding, so "data:x;base64,AAAA" decodes only "AAAA". With no comma,
                        // IndexOf gives -1 and the whole string is decoded. Text that is not valid
                        // base64 throws FormatException.
                        document.FileData = Convert.FromBase64String(files.FileData.Substring(files.FileData.IndexOf(',') + 1));
                        document.IsActive = true;
                        document.CreatedBy = model.CreatedBy;
                        document.CreatedOn = DateTimeOffset.Now;

                        documentCollection.Add(document);
                    }
                    setup.Documents = documentCollection;
                }
            }
            else if (model.ParticipantMaintenanceTypeId == 3)
            {
                // Type 3 is a loan adjustment. Only CreatedBy and CreatedOn are overridden, and
                // the rest is copied by AutoMapper's name matching.
                mapper = new MapperConfiguration(x => x.CreateMap<ParticipantLoanAdjustmentModel, ParticipantLoanAdjustment>()
                                .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                                .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();

                var ParticipantLoanAdjustment = mapper.Map<ParticipantLoanAdjustmentModel, global::JALRINEX.Models.ParticipantLoanAdjustment>(model.ParticipantLoanAdjustment, new global::JALRINEX.Models.ParticipantLoanAdjustment());

                ParticipantMaintenance.ParticipantLoanAdjustments.Add(ParticipantLoanAdjustment);
                setup.ParticipantMaintenance = ParticipantMaintenance;
            }
            else if (model.ParticipantMaintenanceTypeId == 4)
            {
                // Type 4 is a transfer. It always starts active and not approved, whatever the
                // request says.
                mapper = new MapperConfiguration(x => x.CreateMap<ParticipantTransferModel, ParticipantTransfer>()
                                .ForMember(y => y.IsActive, y => y.UseValue(true))
                                .ForMember(y => y.IsApproved, y => y.UseValue(false))
                                .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                                .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();

                var ParticipantTransfer = mapper.Map<ParticipantTransferModel, global::JALRINEX.Models.ParticipantTransfer>(model.ParticipantTransfer, new global::JALRINEX.Models.ParticipantTransfer());

                ParticipantMaintenance.ParticipantTransfers.Add(ParticipantTransfer);
                setup.ParticipantMaintenance = ParticipantMaintenance;
            }
            return setup;
        }
        public ParticipantMaintenanceLookupModel GetLookup(int userId)
        {
             // ActionList is filtered by the user id. The Type list comes from every
             // ParticipantPaymentType value, with its description as text and its integer as a
             // string, so a member with value 2 yields value "2". That Select is deferred and runs
             // when the caller enumerates it.
             return new ParticipantMaintenanceLookupModel()
             {
                 ActionList = TypeRepository.GetLookup(userId),
                 ParticipantList = this.ParticipantRepository.GetParticipantListLookup(),
                 Type = Enum.GetValues(typeof(GlobalEnums.ParticipantPaymentType))
                             .Cast<GlobalEnums.ParticipantPaymentType>().Select(x => new BaseLookup
                             {
                                 text = x.GetDescription(),
                                 value = Convert.ToInt32(x).ToString()
                             }),
             };
        }

        public ClientMaintenanceClientLookupModel GetSubLoanforClient(int clientId, bool isMasterLoan)
        {
            // The flag is passed through unchanged, and the sub-loan repository decides what it
            // selects.
            return this.SubLoanRepository.GetSubLoanforClient(clientId, isMasterLoan);
        }

        public IEnumerable<BaseLookup> GetSubLoanforClientbyNo(string clientNo)
        {
            return this.SubLoanRepository.GetSubLoanforClientbyNo(clientNo);
        }

        /// <summary>
        /// Goes to the maintenance repository, not the participant repository, and returns
        /// integer-valued lookups.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId)
        {
            return this.Repository.GetClientListforParticipant(participantId);
        }

        public ClientMaintenanceClientLookupModel GetParticipantSubLoanforClient(int participantId, int clientId)
        {
            return this.SubLoanRepository.GetParticipantSubLoanforClient(participantId, clientId);
        }

        /// <summary>
        /// Forwards all three ids to the maintenance repository, in the order client, participant,
        /// sub-loan.
        /// </summary>
        public ParticipantSubLoanNameModel GetParticipantNo_SubLoanName(int clientId, int participantId, int subLoanId)
        {
            return this.Repository.GetParticipantNo_SubLoanName(clientId, participantId, subLoanId);
        }
    }
}
