/*
 * Declares notes history operations: saving a note and listing notes by type id and type value.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface INotesHistory
    {
        /// <summary>
        /// Has a public setter, so the repository can be assigned after construction.
        /// </summary>
        INotesHistoryRepository Repository { get; set; }

        ResponseModel SaveNotes(NotesHistoryModel note);

        IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue);
    }
}
