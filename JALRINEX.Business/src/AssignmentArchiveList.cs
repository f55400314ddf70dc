/*
 * Thin business layer over the assignment archive repository: filtering passes the search model
 * straight through, while delete and restore call the repository and then build a fixed success
 * response. The constructor also hands the invoice repository to the archive repository through
 * its property.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
namespace JALRINEX.Business
{
    public class AssignmentArchiveList : IAssignmentArchiveList
    {
        public IAssignmentArchiveListRepository Repository { get; set; }
        public AssignmentArchiveList(IAssignmentArchiveListRepository repository, InvoiceRepository invoicerepository)
        {
            this.Repository = repository;
            this.Repository.InvoiceRepository = invoicerepository;
        }

        public IEnumerable<AssignmentArchiveListModel> getAssignmentArchiveFilteredList(AssignmentArchiveSearchModel assign)
        {
            return this.Repository.getAssignmentArchiveFilteredList(assign);
        }


        public ResponseModel deleteAssignmentsArchiveList(DeleteBaseModel assID)
        {
            this.Repository.deleteAssignmentsArchiveList(assID);
            // Status 1 and Id 0 are returned whenever the repository call returns normally; an
            // exception from it propagates to the caller instead.
            return new ResponseModel { Id = 0, Message = "Archive Assignments " + JALRINEXResources.Deleted, Status = 1 };
        }

        public ResponseModel restoreAssignmentsArchiveList(RestoreModel assID)
        {
            this.Repository.restoreAssignmentsArchiveList(assID);
            return new ResponseModel { Id = 0, Message = "Archive Assignments " + JALRINEXResources.Restore, Status = 1 };
        }

    }
}
