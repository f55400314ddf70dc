/*
 * Saves, approves and soft-deletes participant transfers. Approval follows a maker-checker rule:
 * only a user other than the transfer's CreatedBy can approve it, and the approver then becomes
 * CreatedBy. All approvals in one call are written by a single SaveChanges. The reply is an HTML
 * message listing the approved and refused transfers. Save and DeleteParticipantTransfers return 1
 * on success and -1 on any exception.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Text;

namespace JALRINEX.Repository
{
    public class ParticipantTransferRepository : EntityFrameworkRepository<ParticipantTransfer, int>, IParticipantTransferRepository
    {
        public DbContext Entities { get; set; }
        public ParticipantTransferRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }

        public int Save(ParticipantTransfer participantTransfer)
        {
            int result = 0;
            try
            {
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    // An Id above 0 updates an existing transfer; otherwise a new one is inserted.
                    // Exceptions are swallowed and reported as -1.
                    if (participantTransfer.Id > 0)
                        this.Update(participantTransfer, true);
                    else
                        this.Create(participantTransfer);

                    context.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public ResponseModel ApproveParticipantTransfers(OtherApprovalUpdateModel participantTransfer)
        {
            StringBuilder ErrorString = new StringBuilder();
            StringBuilder SuccessString = new StringBuilder();
            var ids = new List<int>();
            int failCount = 0;
            int successCount = 0;
            using (IUnitOfWork context = new UnitOfWork(this.Entities))
            {
                // A null selection list ends the loop at once, which leaves an empty message and
                // Status 1.
                for (var i = 0; participantTransfer.selectedParticipantTransfers != null && i < participantTransfer.selectedParticipantTransfers.Count; i++)
                {
                    var participanttransferId = participantTransfer.selectedParticipantTransfers[i].Id ?? 0;
                    // Only active transfers are processed. An unknown or inactive Id is skipped
                    // and counted as neither a success nor a failure.
                    var p = this.Entities.Set<ParticipantTransfer>().Where(part => part.IsActive == true && part.Id == participanttransferId).FirstOrDefault();
                    if (p != null)
                    {
                        var fromClientId = participantTransfer.selectedParticipantTransfers[i].FromClientId ?? 0;
                        var toClientId = participantTransfer.selectedParticipantTransfers[i].ToClientId ?? 0;
                        var transfers = this.Entities.Set<ParticipantTransfer>().Where(x => x.Id == participanttransferId && x.IsActive == true);
                        var maintenances = this.Entities.Set<ParticipantMaintenance>().Where(x => x.IsActive == true);
                        // Finds the participant name by linking the transfer to its active
                        // participant maintenance, then to the active participant. The name is
                        // null when any link is missing, and it then shows as empty text in the
                        // message.
                        var ParticipantName = transfers.Join(maintenances, pt => pt.ParticipantMaintenanceId, pm => pm.Id, (pt, pm) => new { pt, pm })
                                               .Join(this.Entities.Set<Participant>().Where(x => x.IsActive == true), h => h.pm.ParticipantId, participant => participant.Id, (h, participant) => participant.ParticipantName).FirstOrDefault();
                        // Client names come from the From and To client Ids sent in the request,
                        // not from the stored transfer. An Id of 0 or an inactive client gives
                        // null.
                        var FromClient = this.Entities.Set<ClientDetail>().Where(s => s.Id == fromClientId && s.IsActive == true).Select(s => s.CompanyName).FirstOrDefault();
                        var ToClient = this.Entities.Set<ClientDetail>().Where(s => s.Id == toClientId && s.IsActive == true).Select(s => s.CompanyName).FirstOrDefault();

                        // A user cannot approve a transfer whose CreatedBy is that same user. Such
                        // rows go to the error list unchanged.
                        if (p.CreatedBy != participantTransfer.UserId)
                        {
                            p.IsApproved = true;
                            p.CreatedBy = participantTransfer.UserId;
                            p.CreatedOn = DateTimeOffset.Now;
                            this.Update(p, true);
                            ids.Add(participanttransferId);
                            // Names are HTML-encoded because they go into HTML markup. Amounts use
                            // the current culture's currency format.
                            SuccessString.Append("<li>PARTICIPANT : <b>" + WebUtility.HtmlEncode(ParticipantName) + "</b> FROM : <b>" + WebUtility.HtmlEncode(FromClient) + "</b> TO: " +
                                WebUtility.HtmlEncode(ToClient) + " for Amount = " + participantTransfer.selectedParticipantTransfers[i].TransferAmount.Value.ToString("c") + "</li>");
                            successCount++;
                        }
                        else
                        {
                            ErrorString.Append("<li>PARTICIPANT : <b>" + WebUtility.HtmlEncode(ParticipantName) + "</b> FROM : <b>" + WebUtility.HtmlEncode(FromClient) + "</b> TO: " +
                               WebUtility.HtmlEncode(ToClient) + " for Amount = " + participantTransfer.selectedParticipantTransfers[i].TransferAmount.Value.ToString("c") + "</li>");
                            failCount++;
                        }
                    }
                }
                // One SaveChanges writes every approval made in the loop.
                context.SaveChanges();
            }

            string responseString = string.Empty;
            // The approved list comes first and the refused list follows in red. Each part appears
            // only when its count is above 0.
            if (successCount > 0)
            {
                responseString = responseString + "Following Participant(s) Transfer Approved" + "<ul>" + SuccessString.ToString() + "</ul>";
            }
            if (failCount > 0)
            {
                responseString = responseString + "<div style='color:red;' >User Cant Approve for Following Participant(s) Transfers" + "<ul>" + ErrorString + "</ul></div>";
            }
            // Id is always 0 and ResponseObject carries the approved Ids. Status is 1 only when
            // nothing was refused, which includes the case where nothing was processed.
            return new ResponseModel() { Id = 0, Message = responseString, ResponseObject = ids, Status = failCount == 0 ? 1 : 0 };
        }

        /// <summary>
        /// Soft-deletes the selected active transfers by clearing IsActive and stamping the user.
        /// Ids that match no active row are skipped, and 1 is returned even when nothing changed;
        /// any exception gives -1.
        /// </summary>
        public int DeleteParticipantTransfers(OtherApprovalUpdateModel participantTransfer)
        {
            int result = 0;
            try
            {
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    for (var i = 0; participantTransfer.selectedParticipantTransfers != null && i < participantTransfer.selectedParticipantTransfers.Count; i++)
                    {
                        var participanttransferId = participantTransfer.selectedParticipantTransfers[i].Id;
                        var p = this.Entities.Set<ParticipantTransfer>().Where(participant => participant.IsActive == true && participant.Id == participanttransferId).FirstOrDefault();
                        if (p != null)
                        {
                            p.IsActive = false;
                            p.CreatedBy = participantTransfer.UserId;
                            p.CreatedOn = DateTimeOffset.Now;
                            this.Update(p, true);
                        }
                    }
                    context.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
