/*
 * Converts document models to stored Document entities through the document repository, and turns
 * stored documents back into grid and lite models. Save decodes the incoming file from a base64
 * string, stamps the creation time and the active flag, and reports whether it saved or updated
 * based on the incoming Id. Lists are fetched by a document type id and a type value. The approval
 * and assignment lookups fix the type to a DocumentType enum member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class DocumentBusiness : BaseBusiness, IDocument
    {
        public IDocumentRepository Repository { get; set; }
        public DocumentBusiness(IDocumentRepository repository)
        {
            this.Repository = repository;
        }
        public ResponseModel Save(DocumentModel DocumentModel)
        {
           var doc= new JALRINEX.Models.Document()
            {
                Id = DocumentModel.Id,
                FileName = DocumentModel.FileName,
                DocumentTypeId = DocumentModel.DocumentTypeId,
                DocumentTypeValue = DocumentModel.DocumentTypeValue,
                Description = DocumentModel.Description,
                CreatedOn = DateTimeOffset.Now,
                CreatedBy=DocumentModel.CreatedBy
            };

            // Only the text after the first comma is decoded, so a prefix such as
            // "data:application/pdf;base64," is skipped. With no comma, IndexOf gives -1 and
            // Substring(0) decodes the whole string. FileDataString must be non-null and valid
            // base64, or this line throws before anything is saved.
            doc.FileData = Convert.FromBase64String(DocumentModel.FileDataString.Substring(DocumentModel.FileDataString.IndexOf(',')+1));
            doc.IsActive = true;
            // The id the repository returns is sent back to the caller. The Saved/Updated wording
            // depends only on whether the incoming Id was 0.
            int id=this.Repository.Save(doc);
            var r = new ResponseModel()
            {
                Id = id,
                Message = "Document " + (DocumentModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
            return r;
        }

        public IEnumerable<DocumentGridModel> GetClientApprovalDocumentList(int clientSetupId)
        {
            
           // The repository takes the type id first and the client setup id as the type value.
           var docs= this.Repository.GetDocumentList(Convert.ToInt32(GlobalEnums.DocumentType.ApprovalDocument), clientSetupId);
            return docs.Select(x =>
            {
                return new DocumentGridModel()
                {
                    Id = x.Id,
                    FileName = x.FileName
                };

            });
        }

        /// <summary>
        /// Loads one stored document by id and returns only its id, name and file bytes.
        /// </summary>
        public DocumentLiteModel GetDocumentbyId(int id)
        {
            var filedetails = Repository.GetById(id);
            return new DocumentLiteModel
            {
                Id = filedetails.Id,
                FileName = filedetails.FileName,
                FileData = filedetails.FileData
            };
        }

        public ResponseModel Delete(DeleteBaseModel model)
        {
            // The response does not depend on the repository call: it always carries Id 0 and
            // Status 1.
            Repository.Delete(model);
            var r = new ResponseModel()
            {
                Id = 0,
                Message = "Document/File " + JALRINEXResources.Deleted,
                Status = 1
            };
            return r;
        }

        public IEnumerable<DocumentGridModel> GetDocumentList(int DocumentTypeValue, int DocumentTypeId)
        {

            var docs = this.Repository.GetDocumentList(DocumentTypeId, DocumentTypeValue);
            // Select is deferred, so the grid models are built when the caller enumerates them.
            return docs.Select(x =>
            {
                return new DocumentGridModel()
                {
                    Id = x.Id,
                    Description = x.Description,
                    DocumentDate = x.CreatedOn,
                    FileName = x.FileName
                };

            });
        }

        /// <summary>
        /// Looks the document up as an AssignmentDocument using the given id and returns the
        /// repository's model unchanged.
        /// </summary>
        public DocumentLiteModel GetDocumentbyAssignmentId(int id) 
        {
            var docTypeId = (int)GlobalEnums.DocumentType.AssignmentDocument;
            var filedetails = Repository.GetDocumentbyTypeandId(docTypeId,id);
            return filedetails;
        }
    }
}
