/*
 * Declares storage of Document records: single and list saves, retrieval by id or by a document
 * type and value pair, and deletion. Type and value lookups return a list, a client document
 * string or a DocumentLiteModel.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public interface IDocumentRepository
    {
        int Save(Document Document);
        int SaveList(IEnumerable<Document> docList);
        IEnumerable<Document> GetDocumentList(int docTypeId, int docTypeValue);
        DocumentLiteModel GetById(int id);
        string GetClientDocument(int docTypeId, int docTypeValue);
        DocumentLiteModel GetDocumentbyTypeandId(int docType, int id);
        void Delete(DeleteBaseModel model);
    }
}
