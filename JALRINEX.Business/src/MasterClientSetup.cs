/*
 * Saves a master client setup together with its uploaded documents and an audit trail, and
 * assembles a setup with its lookups and stored documents for display. Save maps the model to an
 * entity, records the change through the audit repositories, writes the entity, then stores each
 * uploaded file against the returned Id. The read path gathers dropdown data from the account
 * executive, industry and loan type services and the Verification enum. Only the eight-argument
 * constructor sets the document, audit and lookup dependencies, so Save, UpdateMasterClientSetup
 * and GetMasterClientSetupByClientId need an instance built with it.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class MasterClientSetupBusiness : BaseBusiness, IMasterClientSetup
    {
        public IMasterClientSetupRepository Repository { get; set; }
        public IDocumentRepository DocRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IAccountExecutive AccountExecutive { get; set; }
        public IIndustry Industry { get; set; }
        public ILoanType LoanType { get; set; }
        public MasterClientSetupBusiness(IMasterClientSetupRepository repository, IDocumentRepository documentRepository, IAccountExecutive accountExecutive, IIndustry industry,
            ILoanType loanType, ISubLoanSetupRepository subLoanSetupRepository, IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            this.Repository = repository;
            this.DocRepository = documentRepository;
            this.AccountExecutive = accountExecutive;
            this.Industry = industry;
            this.LoanType = loanType;
            // The sub loan setup repository is not kept on this class; it is handed to the main
            // repository's property.
            this.Repository.SubLoanSetupRepository = subLoanSetupRepository;
            this.AuditTrailRepository = auditTrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
        }
        public MasterClientSetupBusiness(IMasterClientSetupRepository repository)
        {
            this.Repository = repository;
        }
        public ResponseModel Save(MasterClientSetupModel MasterClientSetupModel)
        {
            var master = EntityMapper.Map(MasterClientSetupModel);
            // Despite its name, this holds the text of the first IP address resolved for the local
            // machine, and it is recorded with the audit entry.
            string HostName = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            var getaudit = AuditDetailRepository.getAuditDetail(5); //5 for Master ClientSetup
            JALRINEX.Models.MasterClientSetup old_val;
            int flag = 0;
            // Updates are audited before the save, so old_val still holds the stored values from
            // before this change. Inserts are only flagged here, since their Id exists only after
            // Repository.Save returns.
            if (master.Id > 0)
            {
                old_val = AuditTrailRepository.GetClientSetupValue(MasterClientSetupModel.Id);
                AuditTrailRepository.SaveAuditTrail(getaudit, old_val, master, HostName, master.Id, (int)GlobalEnums.AuditHeader.MasterClientSetup);
            }
            else
            {
                flag = 1;
            }
            var Id = this.Repository.Save(master);
            if (flag == 1)
            {
                // New records are audited with the Id that the save just produced.
                AuditTrailRepository.InsertAuditTrail(getaudit, master, HostName, Id, (int)GlobalEnums.AuditHeader.MasterClientSetup);
            }
            List<Document> documents = new List<Document>();
            if (MasterClientSetupModel.UploadedDocumentList != null && MasterClientSetupModel.UploadedDocumentList.Count > 0)
            {
                // FileData may arrive as a data URL. Everything up to and including the first
                // comma is dropped before Base64 decoding, and with no comma IndexOf gives -1, so
                // the whole string is decoded.
                foreach (var file in MasterClientSetupModel.UploadedDocumentList)
                {
                    // Each document is linked to the saved setup through DocumentTypeValue = Id,
                    // and any type other than CorporateDocument is labelled "Approval Document".
                    documents.Add(new Document()
                    {
                        DocumentTypeId = file.DocumentTypeId,
                        DocumentTypeValue = Id,
                        Description = file.DocumentTypeId == Convert.ToInt32(GlobalEnums.DocumentType.CorporateDocument) ? "Corporate Document" : "Approval Document",
                        FileName = file.FileName,
                        FileData = Convert.FromBase64String(file.FileData.Substring(file.FileData.IndexOf(',') + 1)),
                        IsActive = true,
                        CreatedBy = Convert.ToInt32(master.CreatedBy),
                        CreatedOn = DateTimeOffset.Now
                    });
                }
            }
            // SaveList is called only when at least one file was supplied.
            if (documents.Count > 0)
            {
                DocRepository.SaveList(documents);
            }
            // Id is the saved one, but the message tests the model's Id: 0 gives Saved, anything
            // else gives Updated.
            return new ResponseModel
            {
                Id = Id,
                Message = "Master ClientSetup Details " + (MasterClientSetupModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public ResultModel GetMasterClientSetupByClientId(int clientId)
        {
            var masterClientSetupModel = EntityMapper.Map(Repository.GetMasterClientSetupByClientId(clientId));
            var result = new ResultModel() { Data = masterClientSetupModel };
            result.Lookups.Add("AccountExecutive", AccountExecutive.GetAccountExecutiveforLookup());
            // Here Verification uses the description as both text and value, whereas
            // GetVerificationList sends the numeric value.
            result.Lookups.Add("Verification", Enum.GetValues(typeof(GlobalEnums.Verification)).Cast<GlobalEnums.Verification>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = x.GetDescription(),
                }));
            result.Lookups.Add("Industry", Industry.GetIndustryListForLookup());
            result.Lookups.Add("LoanType", LoanType.GetLoanTypeListForLookup((int)GlobalEnums.LoanTypeCategory.Master));
            // Documents are fetched only when a setup was found; the lookups are filled either
            // way.
            if (masterClientSetupModel != null)
            {
                result.Data.ApprovalDocuments = DocRepository.GetClientDocument(Convert.ToInt32(GlobalEnums.DocumentType.ApprovalDocument), masterClientSetupModel.Id);
                result.Data.CorporateDocuments = DocRepository.GetClientDocument(Convert.ToInt32(GlobalEnums.DocumentType.CorporateDocument), masterClientSetupModel.Id);

            }

            return result;
        }

        public IEnumerable<BaseLookup> GetVerificationList()
        {
            var list = Enum.GetValues(typeof(GlobalEnums.Verification)).Cast<GlobalEnums.Verification>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString(),
            });

            return list;
        }

        public string GetClientNoforId(int clientid)
        {
            return Repository.GetClientNoforId(clientid);
        }
        public int GetClientIdforNo(string ClientNo)
        {
            return Repository.GetClientIdforNo(ClientNo);
        }

        /// <summary>
        /// Writes an audit entry comparing stored values with the model, but never calls
        /// Repository.Save, so only the trail is written.
        /// </summary>
        public void UpdateMasterClientSetup(MasterClientSetupModel MasterClientSetupModel)
        {
            var master = EntityMapper.Map(MasterClientSetupModel);
            string HostName = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            var getaudit = AuditDetailRepository.getAuditDetail(5); //5 for Master ClientSetup
            JALRINEX.Models.MasterClientSetup old_val;
            old_val = AuditTrailRepository.GetClientSetupValue(MasterClientSetupModel.Id);
            AuditTrailRepository.SaveAuditTrail(getaudit, old_val, master, HostName, MasterClientSetupModel.Id, (int)GlobalEnums.AuditHeader.MasterClientSetup);
        }
    }
}
