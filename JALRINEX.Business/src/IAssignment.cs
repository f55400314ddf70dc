using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Assignment entry, the approval and verification steps, and lookups.
    /// </summary>
    public interface IAssignment
    {
        IEnumerable<BaseLookup> GetAssignmentDocumentTypeLookUp();
        IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup();
        IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup();
        /// <summary>
        /// Submits the assignment.
        /// </summary>
        /// <param name="assignmententry">The assignmententry.</param>
        /// <returns>The result of submitted the assignment.</returns>
        ResponseModel SubmitAssignment(AssignmentModel assignmententry);

        /// <summary>
        /// Gets the assignment by id.
        /// </summary>
        /// <param name="AssignmentId">The assignment identifier.</param>
        /// <param name="screenAccessbility">The screen accessibility.</param>
        /// <returns>The assignment by id.</returns>
        AssignmentModel GetAssignmentById(int AssignmentId, string screenAccessbility);

        /// <summary>
        /// Gets the assignment approval list.
        /// </summary>
        /// <returns>The list of assignment approval.</returns>
        IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList();

        /// <summary>
        /// Gets the invoices for assignment.
        /// </summary>
        /// <param name="AssignmentId">The assignment identifier.</param>
        /// <returns>The invoices for the assignment.</returns>
        IEnumerable<InvoiceModel> GetInvoicesForAssignment(int AssignmentId);

        /// <summary>
        /// Gets the assignment detail.
        /// </summary>
        /// <param name="AssignmentId">The assignment identifier.</param>
        /// <returns>
        /// The detail about the assignment.
        /// </returns>
        AssignmentDetailModel GetAssignmentDetail(int AssignmentId);

        /// <summary>
        /// Submits a message cc opinionfor an assignment.
        /// </summary>
        /// <param name="approveraction">The approveraction.</param>
        /// <returns>The result of submitted message cc opinion for an assignment.</returns>
        ResponseModel SubmitApproverActionForAssignment(AssignmentApproverActionModel approveraction);

        /// <summary>
        /// Approves an assignment.
        /// </summary>
        /// <param name="approveraction">The approveraction.</param>
        /// <returns>The result of approved an assignment.</returns>
        ResponseModel ApproveAnAssignment(AssignmentApproverActionModel approveraction);

        /// <summary>
        /// Verifications of an assignment.
        /// </summary>
        /// <param name="approveraction">The approveraction.</param>
        /// <returns>The result of completed verificatio of an assignment.</returns>
        ResponseModel VerificationOfAssignment(AssignmentApproverActionModel approveraction);

        /// <summary>
        /// Verfications the complete of an assignment.
        /// </summary>
        /// <param name="approveraction">The approveraction.</param>
        /// <returns>The result of completed verificatio of an assignment.</returns>
        ResponseModel VerficationCompleteOfAssignment(AssignmentApproverActionModel approveraction);

        /// <summary>
        /// Deletes an assignment.
        /// </summary>
        /// <param name="approveraction">The approveraction.</param>
        /// <returns>The result of deleted an assignment.</returns>
        ResponseModel DeleteAnAssignment(AssignmentApproverActionModel approveraction);

        /// <summary>
        /// Gets the assignment details of the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The assignment details.</returns>
        ResultModel GetAssignmentDetails(int id);
    }
}
