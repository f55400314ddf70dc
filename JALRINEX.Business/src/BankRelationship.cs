/*
 * Handles the bank relationship workflow: saving a relationship with its uploaded documents,
 * deleting, approving, and reading one record or a filtered list. Save and Approve write to the
 * relationship repository first and then record a workflow transaction. Documents are tied to a
 * relationship through its saved Id and a document type chosen from the relationship type.
 * GetBankRelationship reads them back using the same pairing.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALRINEX.Repository;
    using JALRINEX.Models;

    public class BankRelationshipBusiness : BaseBusiness, IBankRelationship
    {
        public IBankRelationshipRepository Repository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IDocumentRepository DocRepository { get; set; }

        public BankRelationshipBusiness(IBankRelationshipRepository repository, IWorkFlowTransactionRepository workFlowrepository, IDocumentRepository documentRepository)
        {
            Repository = repository;
            WorkFlowRepository = workFlowrepository;
            DocRepository = documentRepository;
        }

        public ResponseModel Save(BankRelationshipModel BankRelationshipModel)
        {
            var BankRelationship = EntityMapper.Map(BankRelationshipModel);
            // The pending rule is set on the entity for both inserts and updates before it reaches
            // the repository.
            BankRelationship.WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.BankRelationshipPending;
            var Id = Repository.Save(BankRelationship);
            // A pending workflow entry is written only for a new record (incoming Id 0) that the
            // repository actually saved (returned Id not 0), so updates add no workflow row.
            if (BankRelationshipModel.Id == 0 && Id != 0)
            {
                WorkFlowRepository.Save(new WorkFlowTransaction()
                {
                    WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.BankRelationshipPending,
                    WorkFlowId = (int)GlobalEnums.WorkFlow.BankRelationship,
                    WorkFlowForId = Id,
                    WorkFlowDate = DateTimeOffset.Now,
                    CreatedBy = BankRelationshipModel.CreatedBy,
                    CreatedOn = DateTimeOffset.Now
                }, false);
            }

            // Save Documents
            var documents = new List<Document>();
            int DocumentType;
            string Descr;
            // The document list must not be null, because Count is read directly; an empty list
            // skips all document work.
            if (BankRelationshipModel.BankRelationshipDocumentList.Count > 0)
            {
                // Type 1 is treated as a client relationship, and any other type value files
                // documents as participant documents; GetBankRelationship uses the same split when
                // reading them back.
                if (BankRelationship.BankRelationShipTypeId == 1)
                {
                    DocumentType = Convert.ToInt32(GlobalEnums.DocumentType.ClientBankRelationshipDocument);
                    Descr = "Client Bank Relationship Documents";
                }
                else
                {
                    DocumentType = Convert.ToInt32(GlobalEnums.DocumentType.ParticipantBankRelationshipDocument);
                    Descr = "Participant Bank Relationship Documents";
                }

                foreach (var item in BankRelationshipModel.BankRelationshipDocumentList)
                {
                    // FileData is expected as base64, optionally with a data URL prefix:
                    // everything up to the first comma is dropped, so "data:...;base64,<payload>"
                    // decodes only <payload>. With no comma, IndexOf gives -1, the start becomes 0
                    // and the whole string is decoded. Each document points back to the
                    // relationship through DocumentTypeValue = Id.
                    documents.Add(new Document()
                    {
                        DocumentTypeId = DocumentType,
                        Description = Descr,
                        DocumentTypeValue = Id,
                        FileName = item.FileName,
                        FileData = Convert.FromBase64String(item.FileData.Substring(item.FileData.IndexOf(',') + 1)),
                        IsActive = true,
                        CreatedBy = Convert.ToInt32(BankRelationship.CreatedBy),
                        CreatedOn = DateTimeOffset.Now
                    });
                }
            }

            // SaveList also runs on updates, so any files sent with an edit are added under the
            // same Id.
            if (documents.Count > 0)
            {
                DocRepository.SaveList(documents);
            }

            // Saved versus Updated is decided by the incoming model Id, not by the Id the
            // repository returned.
            return new ResponseModel()
            {
                Id = Id,
                Message = "BankRelationship " + (BankRelationshipModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1,
            };
        }

        public ResponseModel Delete(int[] ids)
        {
            Repository.Delete(ids);
            return new ResponseModel()
            {
                Message = "BankRelationship " + JALRINEXResources.Deleted,
                Status = 1,
            };
        }

        public BankRelationshipModel GetBankRelationship(int id)
        {
            var model = EntityMapper.Map(Repository.GetBankRelationshipInfoById(id));
            model.AttachedDocuments = DocRepository.GetClientDocument(model.BankRelationshipTypeId == 1 ? (int)GlobalEnums.DocumentType.ClientBankRelationshipDocument: (int)GlobalEnums.DocumentType.ParticipantBankRelationshipDocument, model.Id);
            return model;
        }

        /// <summary>
        /// Approval goes to the repository first. A single workflow transaction template then goes
        /// to the workflow repository with the whole id array; unlike Save, it leaves WorkFlowForId
        /// unset.
        /// </summary>
        public ResponseModel Approve(int[] ids, int userId)
        {
            Repository.Approve(ids, userId);

            WorkFlowRepository.Save(new WorkFlowTransaction()
            {
                WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.BankRelationshipApproved,
                WorkFlowId = (int)GlobalEnums.WorkFlow.BankRelationship,
                WorkFlowDate = DateTimeOffset.Now,
                CreatedBy = userId,
                CreatedOn = DateTimeOffset.Now
            }, ids, false);

            return new ResponseModel()
            {
                Message = "BankRelationship " + JALRINEXResources.Approved,
                Status = 1,
            };
        }

        public IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int BankRelationshipTypeValue, int BankRelationshipTypeId)
        {
            // ToList runs the query here, so the caller gets a materialized list rather than a
            // deferred sequence.
            return Repository.GetBankRelationshipList(BankRelationshipTypeValue, BankRelationshipTypeId).ToList();
        }
    }
}
