/*
 * Saves assignments with their attached documents, passes lookups and detail reads through to the
 * assignment repository, and drives the assignment approval workflow.
 * SubmitApproverActionForAssignment sends each request to approve, verify, complete verification
 * or delete, based on the action flag. Each workflow method reads the current status from the
 * repository and picks a target status in a switch. It then writes that status through
 * UpdateAssignmentStatus and wraps the outcome in a ResponseModel. The constructor attaches the
 * workflow, invoice, transaction, fee and notes repositories to the assignment repository itself,
 * so later calls reach them through Repository.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class AssignmentBusiness : IAssignment
    {
        /// <summary>
        /// Assignment repository that also carries the repositories attached in the constructor;
        /// methods below reach those through it, for example Repository.NotesHistoryRepository in
        /// GetAssignmentDetails.
        /// </summary>
        public IAssignmentRepository Repository { get; set; }

        public IDocumentRepository DocRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }


        /// <summary>
        /// Most dependencies are not kept on this class but set on the assignment repository's own
        /// properties, so that repository can use them; only the document repository stays here,
        /// for saving attachments in SubmitAssignment.
        /// </summary>
        public AssignmentBusiness(IAssignmentRepository repository, IDocumentRepository documentRepository, IWorkFlowTransactionRepository workFlowrepository,
                          IInvoiceRepository invoiceRepository, ITransactionReportRepository transactionRepository, IClientEstimatedFeeRepository clientEstimatedFeeRepository,
                          INotesHistoryRepository notesHistoryRepository)
        {
            this.Repository = repository;
            this.Repository.WorkFlowTransactionRepository = workFlowrepository;
            DocRepository = documentRepository;
            repository.InvoiceRepository = invoiceRepository;
            repository.TransactionRepository = transactionRepository;
            repository.ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
            repository.NotesHistoryRepository = notesHistoryRepository;
        }

        public IEnumerable<BaseLookup> GetAssignmentDocumentTypeLookUp()
        {

            // Lists every AssignmentDocType member with its name as text and its integer value as
            // a string, ordered by name descending; the query is deferred, so it runs again each
            // time the result is enumerated.
            return Enum.GetValues(typeof(GlobalEnums.AssignmentDocType)).Cast<GlobalEnums.AssignmentDocType>()
            .Select(x => new BaseLookup { text = Convert.ToString(x), value = ((int)x).ToString() })
                .OrderByDescending(x => x.text);
        }

        public IEnumerable<BaseLookup> GetArchiveAssignmentNumberLookup()
        {
            return Repository.GetArchiveAssignmentNumberLookup();
        }

        public IEnumerable<BaseLookup> GetNonSubmittedAssignmentNumberLookup()
        {
            return Repository.GetNonSubmittedAssignmentNumberLookup();
        }

        public ResponseModel SubmitAssignment(AssignmentModel assignmententry)
        {
            // Id, number and client id go to the repository's duplicate check; when it reports a
            // match, a failure with Id 0 is returned before anything is mapped or saved.
            if (Repository.IsAssignmentNumberPresent(assignmententry.Id, assignmententry.AssignmentNumber, assignmententry.ClientId))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.AssignmentNoExists,
                    Status = (int)ResponseStatus.Failure,
                };
            }

            // Every submit, new or update, is written as active and unarchived, and CreatedOn is
            // reset to the current time; these are set before mapping so the entity carries them.
            assignmententry.IsArchive = false;
            assignmententry.IsActive = true;
            assignmententry.CreatedOn = DateTimeOffset.Now;
            Models.Assignment assignment = EntityMapper.Map(assignmententry);

            // Save returns the stored assignment id, which each attached document receives below;
            // a negative value is the failure signal checked afterwards.
            var id = Repository.Save(assignment);

            var desc = GlobalEnums.DocumentType.AssignmentDocument.GetDescription(); ;

            List<Models.Document> docs = new List<Document>();

            // AssignmentDocumentList must not be null, or foreach throws; an empty list produces
            // no documents and SaveList is skipped.
            foreach (var item in assignmententry.AssignmentDocumentList)
            {
                // Each attachment is tied to the saved assignment through DocumentTypeValue = id.
                // FileData is decoded from the text after its first comma, so for a data URL of
                // the form "data:<type>;base64,<payload>" only the payload is decoded; with no
                // comma IndexOf gives -1, the start becomes 0 and the whole string is decoded.
                // Text that is not valid base64 throws FormatException.
                docs.Add(new Document
                {
                    Id = item.Id,
                    DocumentTypeId = (int)GlobalEnums.DocumentType.AssignmentDocument,
                    Description = desc,
                    DocumentTypeValue = id,
                    FileName = item.FileName,
                    FileData = System.Convert.FromBase64String(item.FileData.Substring(item.FileData.IndexOf(',') + 1)),
                    IsActive = true,
                    CreatedBy = assignmententry.CreatedBy.GetValueOrDefault(),
                    CreatedOn = DateTimeOffset.Now
                });
            }

            if (docs.Count > 0)
            {
                DocRepository.SaveList(docs);
            }


            // Only a negative id counts as failure; zero or positive ids fall through to the
            // success response.
            if (id < 0)
            {
                return new ResponseModel()
                {
                    Message = "Error Saving Assignment ",
                    Status = (int)ResponseStatus.Failure,
                };
            }

            // The message says Saved when the incoming Id was 0 and Updated otherwise, while the
            // returned Id is the one Save produced.
            return new ResponseModel()
            {
                Id = id,
                Message = "Assignment Entry " + (assignmententry.Id == 0 ? JALRINEXResources.Saved :
                JALRINEXResources.Updated),
                Status = (int)ResponseStatus.Success,
            };
        }

        public AssignmentModel GetAssignmentById(int AssignmentId, string screenAccessbility)
        {
            return Repository.GetAssignmentById(AssignmentId, screenAccessbility);
        }

        public IEnumerable<AssignmentApprovalModel> GetAssignmentApprovalList()
        {
            return Repository.GetAssignmentApprovalList();
        }

        public IEnumerable<InvoiceModel> GetInvoicesForAssignment(int AssignmentId)
        {
            return Repository.GetInvoicesForAssignment(AssignmentId);
        }

        public AssignmentDetailModel GetAssignmentDetail(int AssignmentId)
        {
            return Repository.GetAssignmentDetail(AssignmentId);
        }
        /// <summary>
        /// Gathers approver actions from the notes history repository attached in the constructor,
        /// plus the detail and the invoices, into one AssignmentLiteModel; this makes three
        /// separate repository calls with the same id.
        /// </summary>
        public ResultModel GetAssignmentDetails(int id)
        {
            return new ResultModel()
            {
                Data = new AssignmentLiteModel()
                {
                    ApproverDetail = Repository.NotesHistoryRepository.GetAssignmentApproverActions(id),
                    AssignmentDetail = Repository.GetAssignmentDetail(id),
                    InvoiceList = Repository.GetInvoicesForAssignment(id)
                }
            };
        }


        /// <summary>
        /// Assignment Approval Action for Assignment Entries
        /// </summary>
        /// <param name="approveraction"></param>
        public ResponseModel SubmitApproverActionForAssignment(AssignmentApproverActionModel approveraction)
        {
            // Blank or null notes are replaced by the flag, so an approval sent without notes is
            // recorded with the note Approved.
            approveraction.Notes = (string.IsNullOrEmpty(approveraction.Notes)) ? approveraction.Flag : approveraction.Notes;

            approveraction.ActionDate = DateTimeOffset.Now;

            ResponseModel actionResult = null;

            // With AssignmentId 0 no handler runs and the method returns null rather than a
            // ResponseModel.
            if (approveraction.AssignmentId != 0)
            {
                // Flag matching is exact and case-sensitive: only Approved, Verification,
                // VerificationComplete and Delete reach a handler; any other text gets the Not
                // Supported failure.
                switch (approveraction.Flag)
                {
                    case "Approved":
                        actionResult = ApproveAnAssignment(approveraction);
                        break;
                    case "Verification":
                        actionResult = VerificationOfAssignment(approveraction);
                        break;
                    case "VerificationComplete":
                        actionResult = VerficationCompleteOfAssignment(approveraction);
                        break;
                    case "Delete":
                        actionResult = DeleteAnAssignment(approveraction);
                        break;
                    default:
                        actionResult = new ResponseModel()
                        {
                            Id = 0,
                            Message = "Assignment Status Updation Not Supported",
                            Status = (int)ResponseStatus.Failure,
                        };
                        break;
                }
            }
            return actionResult;
        }

        /// <summary>
        ///  To Approve An Assignment
        /// </summary>
        /// <param name="approveraction"></param>
        /// <returns></returns>
        public ResponseModel ApproveAnAssignment(AssignmentApproverActionModel approveraction)
        {
            int result = 0;
            int currentstatus = 0;

            int nextstatus = 0;
            string outResult = "";
            int outStatus = 0;

            // The current status is read first because the next status depends on it;
            // getNextAssignmentApprovedStatus runs the first-approval query again on its own.
            currentstatus = this.Repository.getCurrentAssignmentStatus(approveraction.AssignmentId);
            nextstatus = getNextAssignmentApprovedStatus(approveraction.AssignmentId, currentstatus);

            // Counts earlier initial approvals: 0 means none and 1 means one; the cases below
            // treat each count differently per status.
            int isInitApprovalDone = Repository.CheckAssignmentFirstApprovalDone(approveraction.AssignmentId);

            // To Check that Inital Approval is done by same user ,>=1 :Approved
            bool CheckinitallyApprovedbyUser = Repository.CheckUserInitallyApprovedAssignment(approveraction.AssignmentId, approveraction.ActionBy);
            // When an initial approval exists and the acting user made it, the request fails
            // before any status is examined, so the final approval must come from a different
            // user.
            if (isInitApprovalDone >= 1)
            {
                if (CheckinitallyApprovedbyUser)
                {
                    return new ResponseModel()
                    {
                        Id = 0,
                        Message = "Assignment Final Approval Cant be done by Same User ",
                        Status = (int)ResponseStatus.Failure,
                    };
                }
            }

            switch (currentstatus)
            {
                case (int)AssignmentFlowStatus.Verification:
                    outResult = "Verification must be Completed prior to Approval";
                    outStatus = (int)ResponseStatus.Failure;
                    break;
                case (int)AssignmentFlowStatus.Approved:
                    outResult = "Assignment is Approved already";
                    outStatus = (int)ResponseStatus.Failure;
                    break;
                // From Pending the next status is FinalApprovalCompleted, so this first approval
                // moves the assignment there; if the next status were not positive, nothing is
                // updated and the response keeps an empty message and status 0.
                case (int)AssignmentFlowStatus.Pending:
                    if (nextstatus > 0)
                    {
                        approveraction.WorkflowruleId = nextstatus;

                        result = Repository.UpdateAssignmentStatus(approveraction);

                        outResult = "Assignment inital Approval done Successfully";
                        outStatus = (int)ResponseStatus.Success;
                    }
                    break;
                // Trace: with no earlier approval, the next status is FinalApprovalCompleted and
                // the result is reported as the initial approval; with exactly one, it is
                // Approved. A count of 2 or more matches neither branch and returns Id 0, an empty
                // message and status 0.
                case (int)AssignmentFlowStatus.PendingFinalApproval:
                    if (nextstatus > 0 && isInitApprovalDone == 0)
                    {
                        approveraction.WorkflowruleId = nextstatus;

                        result = Repository.UpdateAssignmentStatus(approveraction);

                        outResult = "Assignment inital Approval done Successfully";
                        outStatus = (int)ResponseStatus.Success;
                    }
                    else if (nextstatus > 0 && isInitApprovalDone == 1)
                    {
                        approveraction.WorkflowruleId = nextstatus;

                        result = Repository.UpdateAssignmentStatus(approveraction);

                        outResult = "Assignment Approved Successfully";
                        outStatus = (int)ResponseStatus.Success;
                    }
                    break;
                // Moving to Approved needs at least one earlier approval; with none, the request
                // fails and asks for an initial approval first.
                case (int)AssignmentFlowStatus.FinalApprovalCompleted:
                    if (nextstatus > 0 && isInitApprovalDone >= 1)
                    {
                        approveraction.WorkflowruleId = nextstatus;

                        result = Repository.UpdateAssignmentStatus(approveraction);

                        outResult = "Assignment Approved Successfully";
                        outStatus = (int)ResponseStatus.Success;
                    }
                    else if (nextstatus > 0 && isInitApprovalDone == 0)
                    {
                        outResult = "Assignment needs to be Approved Once for Final Approval  ";
                        outStatus = (int)ResponseStatus.Failure;
                    }
                    break;
                // Any other status, including the CantProcceed values, is reported as an approval
                // error without an update.
                default:
                    {
                        outResult = "Error Approving Assignment";
                        outStatus = (int)ResponseStatus.Failure;
                        break;
                    }
            }

            // Id is the value UpdateAssignmentStatus returned, or 0 when no update was made.
            return new ResponseModel()
            {
                Id = result,
                Message = outResult,
                Status = outStatus,
            };
        }

        /// <summary>
        /// to get Approved Staus on BaseStatus
        /// </summary>
        /// <param name="assignmentId"></param>
        /// <param name="currentstatus"></param>
        /// <returns></returns>
        public int getNextAssignmentApprovedStatus(int assignmentId, int currentstatus)
        {

            int nextstatus = 0;

            int isInitApprovalDone = Repository.CheckAssignmentFirstApprovalDone(assignmentId);

            // Mapping: Pending goes to FinalApprovalCompleted. PendingFinalApproval goes to
            // FinalApprovalCompleted with no earlier approval and to Approved with exactly one.
            // FinalApprovalCompleted goes to Approved once any approval exists. Verification gives
            // CantProcceed, and Approved and every other combination give CantProcceedApproved.
            // ApproveAnAssignment writes only values from the first three of these cases.
            if (currentstatus == (int)AssignmentFlowStatus.Pending)
            {
                nextstatus = (int)AssignmentFlowStatus.FinalApprovalCompleted;
            }
            else if (currentstatus == (int)AssignmentFlowStatus.PendingFinalApproval && isInitApprovalDone == 0)
            {
                nextstatus = (int)AssignmentFlowStatus.FinalApprovalCompleted;
            }
            else if (currentstatus == (int)AssignmentFlowStatus.PendingFinalApproval && isInitApprovalDone == 1)
            {
                nextstatus = (int)AssignmentFlowStatus.Approved;
            }
            else if (currentstatus == (int)AssignmentFlowStatus.FinalApprovalCompleted && isInitApprovalDone >= 1)
            {
                nextstatus = (int)AssignmentFlowStatus.Approved;
            }
            else if (currentstatus == (int)AssignmentFlowStatus.Verification)
            {
                nextstatus = (int)AssignmentFlowStatus.CantProcceed;
            }
            else if (currentstatus == (int)AssignmentFlowStatus.Approved)
            {
                nextstatus = (int)AssignmentFlowStatus.CantProcceedApproved;
            }
            else
            {
                nextstatus = (int)AssignmentFlowStatus.CantProcceedApproved;
            }

            return nextstatus;
        }

        /// <summary>
        /// to get Next Stautus on Verification
        /// </summary>
        /// <param name="approveraction"></param>
        /// <returns></returns>
        public ResponseModel VerificationOfAssignment(AssignmentApproverActionModel approveraction)
        {

            int result = 0;

            string outResult = "";
            int outStatus = 0;

            int currentstatus = 0;

            currentstatus = this.Repository.getCurrentAssignmentStatus(approveraction.AssignmentId);

            // Verification can start only from Pending or FinalApprovalCompleted; Approved and any
            // other status are refused with a failure and no update.
            switch (currentstatus)
            {
                case (int)AssignmentFlowStatus.Approved:
                    outResult = "Assignment Approved Already";
                    outStatus = (int)ResponseStatus.Failure;
                    break;
                case (int)AssignmentFlowStatus.Pending:
                    // WorkflowruleId carries the target status into UpdateAssignmentStatus; every
                    // workflow method here passes its target status through this field.
                    approveraction.WorkflowruleId = (int)AssignmentFlowStatus.Verification;

                    result = Repository.UpdateAssignmentStatus(approveraction);

                    outResult = "Assignment Updated Successfully";
                    outStatus = (int)ResponseStatus.Success;
                    break;
                case (int)AssignmentFlowStatus.FinalApprovalCompleted:
                    approveraction.WorkflowruleId = (int)AssignmentFlowStatus.Verification;

                    result = Repository.UpdateAssignmentStatus(approveraction);

                    outResult = "Assignment Updated Successfully";
                    outStatus = (int)ResponseStatus.Success;
                    break;
                default:
                    {
                        outResult = "Assignment must be in Pending Review or Pending Final Approval for Verification";
                        outStatus = (int)ResponseStatus.Failure;
                        break;
                    }
            }

            return new ResponseModel()
            {
                Id = result,
                Message = outResult,
                Status = outStatus,
            };
        }

        /// <summary>
        /// to Complete Verification of Assignment
        /// </summary>
        /// <param name="approveraction"></param>
        /// <returns></returns>
        public ResponseModel VerficationCompleteOfAssignment(AssignmentApproverActionModel approveraction)
        {
            int result = 0;

            string outResult = "";
            int outStatus = 0;

            int currentstatus = 0;

            currentstatus = this.Repository.getCurrentAssignmentStatus(approveraction.AssignmentId);

            // Only an assignment in Verification can complete it; it moves to
            // PendingFinalApproval, the status from which ApproveAnAssignment chooses between an
            // initial and a final approval.
            switch (currentstatus)
            {
                case (int)AssignmentFlowStatus.Verification:
                    approveraction.WorkflowruleId = (int)AssignmentFlowStatus.PendingFinalApproval;

                    result = Repository.UpdateAssignmentStatus(approveraction);

                    outResult = "Assignment Verified Successfully";
                    outStatus = (int)ResponseStatus.Success;
                    break;
                case (int)AssignmentFlowStatus.Approved:
                    outResult = "Assignment is Approved Already";
                    outStatus = (int)ResponseStatus.Failure;
                    break;

                default:
                    {
                        outResult = "Assignment must be in Pending Verification";
                        outStatus = (int)ResponseStatus.Failure;
                        break;
                    }
            }

            return new ResponseModel()
            {
                Id = result,
                Message = outResult,
                Status = outStatus,
            };
        }

        /// <summary>
        /// To Delete An Assignment
        /// </summary>
        /// <param name="approveraction"></param>
        /// <returns></returns>
        public ResponseModel DeleteAnAssignment(AssignmentApproverActionModel approveraction)
        {
            // The repository's result is not inspected; the response is always a Deleted status
            // with Id 0.
            Repository.DeleteAssignmentRecord(approveraction);
            return new ResponseModel()
            {
                Id = 0,
                Message = "Assignment " + JALRINEXResources.Deleted,
                Status = (int)ResponseStatus.Deleted,
            };
        }

    }
}
