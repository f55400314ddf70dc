/*
 * Contract for Assignment records on top of the int-keyed IRepository. Five settable repository
 * properties carry the collaborators an implementation uses: workflow transactions, invoices,
 * transaction reports, client estimated fees and notes history. Its members cover number lookups,
 * a save that returns an int, detail and invoice reads, approval-list and status queries, and
 * approver actions that update the status or delete the record.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;
using System.Data.Entity.Validation;
using Ninject;

namespace JALRINEX.Repository
{
    public interface IAssignmentRepository : IRepository<Assignment, int>
    {
        IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        IInvoiceRepository InvoiceRepository { get; set; }        
        ITransactionReportRepository TransactionRepository { get; set; } 
        IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        INotesHistoryRepository NotesHistoryRepository { get; set; }
        IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup();               
        int Save(Assignment assginmententry);
        AssignmentModel GetAssignmentById(int AssignmentId, string screenAccessbility);
        IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup();
        IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList();
        IEnumerable<InvoiceModel> GetInvoicesForAssignment(int AssignmentId);
        AssignmentDetailModel GetAssignmentDetail(int AssignmentId);
        bool IsAssignmentNumberPresent(int id, string number, int clientId);
        /// <summary>
        /// UpdateAssignmentStatus and DeleteAssignmentRecord both take the same
        /// AssignmentApproverActionModel, so one approver action model can drive either outcome.
        /// </summary>
        int UpdateAssignmentStatus(AssignmentApproverActionModel approveraction);
        void DeleteAssignmentRecord(AssignmentApproverActionModel approveraction);
        int getCurrentAssignmentStatus(int AssignmentId);
        int CheckAssignmentFirstApprovalDone(int AssignmentId);
        bool CheckUserInitallyApprovedAssignment(int AssignmentId, int userId);
    }
}
