/*
 * Saves and reads documents, which are keyed by a document type and a DocumentTypeValue.
 * Driver-license documents are matched against an existing row with the same value, and that row
 * is overwritten instead of a second one being added. All other documents are inserted or updated
 * by Id. The read methods return whole documents, a lighter model, or a newline-joined list of
 * file names. Delete removes rows for good, not by a flag.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class DocumentRepository : EntityFrameworkRepository<Document, int>, IDocumentRepository
    {
        public DbContext Entities { get; set; }

        public DocumentRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Returns the Id of the incoming entity once it has been saved.
        /// </summary>
        public int Save(Document Document)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // This placeholder matters only for driver licenses; for other types the check at
                // 289 never selects it.
                Document docs = new Document();
                if (Document.DocumentTypeId == (int)GlobalEnums.DocumentType.DriverLicense)
                {
                    docs = Entities.Set<Document>().Where(d => d.DocumentTypeId == (int)GlobalEnums.DocumentType.DriverLicense && d.DocumentTypeValue == Document.DocumentTypeValue).FirstOrDefault();
                    if (docs != null)
                    {
                        Document.Id = docs.Id;
                        docs.CreatedOn = Document.CreatedOn;
                        docs.CreatedBy = Document.CreatedBy;
                        docs.FileData = Document.FileData;
                        docs.FileName = Document.FileName;
                        docs.Description = Document.Description;
                    }
                }
                // For a license that matched a stored row, Id was just set to that row's Id. So
                // this takes the update branch and updates the tracked row, not the incoming
                // object. A license with no match and an Id of 0 is created.
                if (Document.Id > 0)
                    Update((Document.DocumentTypeId == (int)GlobalEnums.DocumentType.DriverLicense && docs != null) ? docs : Document);
                else
                    Create(Document);
                unitOfWork.SaveChanges();
                return Document.Id;
            }
        }

        public int SaveLicense(Document Document)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                Document docs = Entities.Set<Document>().Where(d => d.DocumentTypeId == (int)GlobalEnums.DocumentType.DriverLicense && d.DocumentTypeValue == Document.DocumentTypeValue).FirstOrDefault();
                // When a row exists the incoming file data, name and description are copied onto it
                // before Update.
                Document.Id = (docs != null) ? docs.Id : 0;
                if (docs != null)
                {
                    docs.FileData = Document.FileData;
                    docs.FileName = Document.FileName;
                    docs.Description = Document.Description;
                    Update(docs);
                }
                else
                    Create(Document);
                unitOfWork.SaveChanges();
                return Document.Id;
            }
        }

        /// <summary>
        /// Returns 1 whatever the list holds. An empty list saves nothing and still returns 1.
        /// </summary>
        public int SaveList(IEnumerable<Document> docList)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var doc in docList)
                {
                    if (doc.Id > 0)
                        Update(doc);
                    else
                        Create(doc);
                }
                unitOfWork.SaveChanges();
                return 1;
            }
        }

        /// <summary>
        /// Only active documents are returned, and the query is deferred until it is enumerated.
        /// </summary>
        public IEnumerable<Document> GetDocumentList(int docTypeId, int docTypeValue)
        {
            return Entities.Set<Document>().Where(x => x.DocumentTypeValue == docTypeValue && x.DocumentTypeId == docTypeId && x.IsActive == true);
        }

        /// <summary>
        /// Copies only Id, file data and file name from the base entity into the lighter model.
        /// </summary>
        public DocumentLiteModel GetById(int id)
        {
            var data = base.GetById(id);
            return new DocumentLiteModel() { Id = data.Id, FileData = data.FileData, FileName = data.FileName };
        }

        /// <summary>
        /// Joins the file names of active matching documents with newlines, so "a.pdf" and "b.pdf"
        /// give "a.pdf" + NewLine + "b.pdf". No match gives an empty string.
        /// </summary>
        public string GetClientDocument(int docTypeId, int docTypeValue)
        {
            string docname = string.Empty;
            foreach (var document in Entities.Set<Document>().Where(x => x.DocumentTypeId == docTypeId && x.DocumentTypeValue == docTypeValue && x.IsActive == true).Select(x => x.FileName))
            {
                docname = string.IsNullOrEmpty(docname) ? document : docname + Environment.NewLine + document;
            }
            return docname;
        }

        /// <summary>
        /// Each matching row goes through base.Delete, and all deletions are saved together. Ids
        /// that match no row are skipped.
        /// </summary>
        public void Delete(DeleteBaseModel model)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var document in Entities.Set<Document>().Where(document => model.Ids.Contains(document.Id)))
                {
                    base.Delete(document);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Unlike GetDocumentList, this applies no IsActive filter. It returns the first match as a
        /// lighter model, or null when nothing matches.
        /// </summary>
        public DocumentLiteModel GetDocumentbyTypeandId(int docType,int id)
        {
            var getDoc = Get().Where(x => x.DocumentTypeId.Equals(docType) && x.DocumentTypeValue.Equals(id)).FirstOrDefault();
            if (getDoc != null)
                return new DocumentLiteModel() { Id = getDoc.Id, FileData = getDoc.FileData, FileName = getDoc.FileName };

            return null;
        }
    }
}
