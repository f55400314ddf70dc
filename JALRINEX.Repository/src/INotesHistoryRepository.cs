/*
 * Int-keyed NotesHistory repository that exposes its Entity Framework DbContext as a settable
 * property. It saves a note and returns a long, lists notes by type id and type value, and lists
 * the approver actions for an assignment.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public interface INotesHistoryRepository : IRepository<NotesHistory, int>
    {
        DbContext Entities { get; set; }
        long Save(NotesHistory notes);

        IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue);

        IEnumerable<ApproverActionsModel> GetAssignmentApproverActions(int AssignmentId);
    }
}
