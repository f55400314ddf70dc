/*
 * Contract for archived assignments: a filtered list built from an AssignmentArchiveSearchModel,
 * delete and restore operations that take id models, and a settable invoice repository
 * collaborator.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IAssignmentArchiveListRepository
    {
        IInvoiceRepository InvoiceRepository { get; set; }
        IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel assignSearch);
        void deleteAssignmentsArchiveList(DeleteBaseModel assignmentID);
        void restoreAssignmentsArchiveList(RestoreModel assignmentID);

    }
}
