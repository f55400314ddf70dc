using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Archived assignments: filter, delete and restore.
    /// </summary>
    public interface IAssignmentArchiveList
    {
        /// <summary>
        /// Gets the assignment archive filtered list.
        /// </summary>
        /// <param name="assignmentsearc">The assignmentsearc.</param>
        /// <returns>The list of assignment archive.</returns>
        IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel assignmentsearc);

        /// <summary>
        /// Delete the Assignments Archive List.
        /// </summary>
        /// <param name="AssignmentsIds">The assignments ids.</param>
        /// <returns>The result of deleted assignment archive list.</returns>
        ResponseModel deleteAssignmentsArchiveList(DeleteBaseModel AssignmentsIds);

        /// <summary>
        /// Restore the Assignments Archive List
        /// </summary>
        /// <param name="AssignmentsIds">The assignments ids.</param>
        /// <returns>The result of restored the assignment archive list.</returns>
        ResponseModel restoreAssignmentsArchiveList(RestoreModel AssignmentsIds);
    }
}
