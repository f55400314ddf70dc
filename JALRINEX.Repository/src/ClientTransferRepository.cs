/*
 * Saves client transfers and processes batches of selected transfers for approval or removal. Each
 * batch method reads every selected transfer that is still active. It skips ids it cannot find,
 * changes the entity in the context, and calls SaveChanges once after the loop. Approval follows a
 * rule that the creator of a transfer cannot approve it. The method returns an HTML summary of
 * which transfers passed and which were rejected. Deletion does not remove rows; it clears
 * IsActive instead.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Text;

namespace JALRINEX.Repository
{
    public class ClientTransferRepository : EntityFrameworkRepository<ClientTransfer, int>, IClientTransferRepository
    {
        public DbContext Entities { get; set; }

        #region Constructor
        public ClientTransferRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns 1 after a successful save and -1 if any exception is thrown. No other value
        /// comes back.
        /// </summary>
        public int Save(ClientTransfer clientTransfer)
        {
            var result = 0;
            try
            {
                using (var uow = new UnitOfWork(Entities as JALRINEXEntities))
                {
                    if (clientTransfer.Id > 0)
                    {
                        Update(clientTransfer, true);
                    }
                    else
                    {
                        Create(clientTransfer);
                    }
                    uow.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Approves the client transfers.
        /// </summary>
        /// <param name="clientTransfer">The client transfer.</param>
        public ResponseModel ApproveClientTransfers(OtherApprovalUpdateModel clientTransfer)
        {
            // The two builders gather HTML list items for the summary message, and the counters
            // decide which sections appear.
            StringBuilder notApproved = new StringBuilder();
            StringBuilder approved = new StringBuilder();
            List<int> clientTransferId = new List<int>();
            int notApprovedCount = 0;
            int approvedCount = 0;
            using (var uow = new UnitOfWork(Entities as JALRINEXEntities))
            {
                // When the selection list is null the loop does not run. SaveChanges is still
                // called, and the result has an empty message and Status 1.
                for (int i = 0; clientTransfer.selctedClientTransfers != null && i < clientTransfer.selctedClientTransfers.Count; i++)
                {
                    // A missing Id falls back to 0 before the lookup.
                    int ClienttransferId = clientTransfer.selctedClientTransfers[i].Id ?? 0;
                    ClientTransfer clienttransfer;
                    clienttransfer = Entities.Set<ClientTransfer>().Where(clnt => clnt.IsActive == true && clnt.Id == ClienttransferId).FirstOrDefault();
                    if (clienttransfer != null)
                    {
                        int FromClientid = clientTransfer.selctedClientTransfers[i].FromClientId ?? 0;
                        int ToClientid = clientTransfer.selctedClientTransfers[i].ToClientId ?? 0;
                        // Names come only from active client details. A client that is missing or
                        // inactive gives null, which prints as empty text in the message.
                        string FromClientName = Entities.Set<ClientDetail>().Where(s => s.Id == FromClientid && s.IsActive == true).Select(s => s.CompanyName).FirstOrDefault();
                        string ToClientName = Entities.Set<ClientDetail>().Where(s => s.Id == ToClientid && s.IsActive == true).Select(s => s.CompanyName).FirstOrDefault();

                        // A user cannot approve a transfer they created. For example, CreatedBy 5
                        // and UserId 5 puts the transfer in the not-approved list.
                        if (clienttransfer.CreatedBy != clientTransfer.UserId)
                        {
                            clienttransfer.IsApproved = true;
                            // After approval, CreatedBy and CreatedOn hold the approving user and
                            // the approval time.
                            clienttransfer.CreatedBy = clientTransfer.UserId;
                            clienttransfer.CreatedOn = DateTimeOffset.Now;

                            Update(clienttransfer, true);
                            // Only the ids of approved transfers are collected and returned in
                            // ResponseObject.
                            clientTransferId.Add(ClienttransferId);

                            // The names and the amount are HTML-encoded because they are placed
                            // inside markup. TransferAmount must have a value here, and "c"
                            // formats it as currency in the current culture.
                            approved.Append("<li> FROM :<b>" + WebUtility.HtmlEncode(FromClientName) + "</b> TO: <b>" + WebUtility.HtmlEncode(ToClientName) + "</b> for Amount = " + WebUtility.HtmlEncode(clientTransfer.selctedClientTransfers[i].TransferAmount.Value.ToString("c")) + "</li>");
                            approvedCount++;
                        }
                        else
                        {
                            notApproved.Append("<li> FROM :<b>" + WebUtility.HtmlEncode(FromClientName) + "</b> TO: <b>" + WebUtility.HtmlEncode(ToClientName) + "</b> for Amount = " + WebUtility.HtmlEncode(clientTransfer.selctedClientTransfers[i].TransferAmount.Value.ToString("c")) + "</li>");
                            notApprovedCount++;
                        }
                    }

                }

                // All approvals in the batch are saved in one SaveChanges call after the loop.
                // This method does not catch exceptions, so they reach the caller.
                uow.SaveChanges();

            }
            string errorMessege = string.Empty;
            if (approvedCount > 0)
            {
                errorMessege += "Following Client(s) Transfer Approved<ul>" + approved.ToString() + "</ul>";
            }

            if (notApprovedCount > 0)
            {
                errorMessege += "<div style='color:red;' >User Cant Approve for Following Client(s) Transfers<ul>" + notApproved.ToString() + "</ul></div>";

            }

            // Status is 1 only when nothing was rejected. For example, 3 approved and 1 rejected
            // gives Status 0 and three ids in ResponseObject.
            return new ResponseModel { Id = 0, Message = errorMessege, ResponseObject = clientTransferId, Status = notApprovedCount == 0 ? 1 : 0 };

        }


        /// <summary>
        /// Returns 1 when the batch is saved, even if no selected transfer matched, and -1 if any
        /// exception is thrown.
        /// </summary>
        public int DeleteClientTransfers(OtherApprovalUpdateModel clientTransfer)
        {
            var result = 0;
            try
            {
                using (var uow = new UnitOfWork(Entities as JALRINEXEntities))
                {
                    for (int i = 0; clientTransfer.selctedClientTransfers != null && i < clientTransfer.selctedClientTransfers.Count; i++)
                    {
                        int? ClienttransferId = clientTransfer.selctedClientTransfers[i].Id;
                        ClientTransfer clienttransfer = Entities.Set<ClientTransfer>().Where(clnt => clnt.IsActive == true && clnt.Id == ClienttransferId).FirstOrDefault();
                        if (clienttransfer != null)
                        {
                            // This is a soft delete: the row stays, and later queries that filter
                            // on IsActive no longer return it.
                            clienttransfer.IsActive = false;
                            // The deleting user and the time of deletion are written into the
                            // Created fields.
                            clienttransfer.CreatedBy = clientTransfer.UserId;
                            clienttransfer.CreatedOn = DateTimeOffset.Now;
                            Update(clienttransfer, true);

                        }
                    }
                    uow.SaveChanges();
                    result = 1;
                }

                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion
    }
}
