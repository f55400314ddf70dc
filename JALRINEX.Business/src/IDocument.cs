/*
 * Declares document operations: saving; listing by type value and type id or by client setup id;
 * reading a lite model by id or by assignment id; and deleting via a DeleteBaseModel.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IDocument
    {
        ResponseModel Save(DocumentModel Document);

        IEnumerable<DocumentGridModel> GetDocumentList(int DocumentTypeValue, int DocumentTypeId);

        IEnumerable<DocumentGridModel> GetClientApprovalDocumentList(int clientSetupId);

        DocumentLiteModel GetDocumentbyId(int id);

        ResponseModel Delete(DeleteBaseModel model);

        DocumentLiteModel GetDocumentbyAssignmentId(int id);
    }
}
