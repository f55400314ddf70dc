/*
 * Reads and updates orders and their lookup lists through one Entity Framework context created in
 * the constructor. The history, archive and pending lists all come from one stored procedure
 * called by GetOrderList, which turns an OrderSearchModel into SQL parameters. The public list
 * methods set the report type first, then reshape or sort the rows in memory. Lookup methods turn
 * order statuses, reason codes and PO numbers into value/text pairs, with reason codes split by
 * the pending and approved status ids held in fields. The delete methods mark orders inactive, and
 * updateOrderPendingList records a reason-code decision; each saves all its changes with one
 * SaveChanges in a unit of work.
 */
using JALRINEX.Common.Common_Classes;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.SqlServer;

namespace JALRINEX.Repository
{
    /// <summary>
    /// This repository handles operations on orders
    /// History, archive and pending order lists, lookups and decisions.
    /// </summary>
    public class OrderListRepository : EntityFrameworkRepository<Order, int>, IOrderListRepository
    {
        /// <summary>
        /// Builds one context and stores it in both Entities and DbContext, so the direct set
        /// queries here and the inherited Update and ExecuteStoredProcedure calls share the same
        /// tracked entities.
        /// </summary>
        public OrderListRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Entities and DbContext are separate references. Assigning a new context here after
        /// construction leaves DbContext pointing at the old one, and the two would then track
        /// different objects.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// Compared with ReasonCodes.StatusId to pick the reason codes tied to this status. History
        /// lookups exclude these codes, and pending lookups keep only them.
        /// </summary>
        private int pendingStatusId = 1;
        /// <summary>
        /// updateOrderPendingList uses this to find the reason codes whose choice also writes the
        /// approved amount and approval date.
        /// </summary>
        private int approvedStatusId = 2;
        /// <summary>
        /// Status options for history filters. The "Pending" status is dropped by its name, not by
        /// id, so renaming that row would bring it back into the list.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp()
        {
            // StringConvert runs as SQL Server STR because LINQ to Entities cannot translate
            // ToString on an int. STR right-pads to ten characters, so Trim is needed: Id 7
            // becomes "         7", then "7".
            return Entities.Set<OrderStatus>().OrderBy(sts => sts.StatusName)
                .Where(sts => sts.StatusName != "Pending")
                .Select(sts => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)sts.Id).Trim(),
                    text = sts.StatusName
                }).OrderBy(x => x.text);
        }
        /// <summary>
        /// Only active reason codes whose StatusId differs from pendingStatusId, ordered by code
        /// name.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderHistoryRelatedReasonCodeLookUp()
        {
            return Entities.Set<ReasonCodes>().Where(rcod => rcod.IsActive == true && rcod.StatusId != pendingStatusId).OrderBy(rcod => rcod.CodeName)
                .Select(rcod => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)rcod.Id).Trim(),
                    text = rcod.CodeName
                }).OrderBy(x => x.text);
        }

        /// <summary>
        /// Uses a fresh search model, so every filter keeps its default and only the report type is
        /// set. The result is already a list, so the descending OrderDate sort runs in memory.
        /// </summary>
        public IEnumerable<OrderHistoryListModel> getOrderHistoryList()
        {
            OrderSearchModel searchModel = new OrderSearchModel();
            searchModel.ReportFilter = "OrderHistory";
            return GetOrderList(searchModel).OrderByDescending(x => x.OrderDate);
        }

        /// <summary>
        /// Overwrites ReportFilter on the caller's own model, so the caller sees "OrderHistory" in
        /// it after the call.
        /// </summary>
        public IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchModel)
        {
            searchModel.ReportFilter = "OrderHistory";
            return GetOrderList(searchModel).OrderByDescending(x => x.OrderDate);
        }

        /// <summary>
        /// Same rows as the history status lookup, sorted once in SQL by StatusName.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderArchiveRelatedStatusLookUp()
        {
            return Entities.Set<OrderStatus>().Where(sts => sts.StatusName != "Pending").OrderBy(sts => sts.StatusName).
                Select(sts => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)sts.Id).Trim(),
                    text = sts.StatusName
                });
        }
        /// <summary>
        /// Copies each history row into the archive model, which gets no extra sort and keeps the
        /// row order returned by the stored procedure.
        /// </summary>
        public IEnumerable<OrderArchiveListModel> getOrderArchiveList()
        {
            OrderSearchModel searchModel = new OrderSearchModel();
            searchModel.ReportFilter = "OrderArchive";
            // A null CustomerNo is shown as the text "New" in the projection.
            return GetOrderList(searchModel).Select(x => new OrderArchiveListModel
            {
                Id = x.Id,
                OrderDate = x.OrderDate,
                ClientName = x.ClientName,
                ClientNo = x.ClientNo,
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                CustomerNo = x.CustomerNo == null ? "New" : x.CustomerNo,
                Country = x.Country,
                City = x.City,
                State = x.State,
                JALRINEXDecisionNo = x.JALRINEXDecisionNo,
                ClientLogNo = x.ClientLogNo,
                PONumber = x.PONumber,
                ShipDate = x.ShipDate,
                CancelDate = x.CancelDate,
                TermsId = x.TermsId,
                TermsName = x.TermsName,
                RequestedAmount = x.RequestedAmount,
                Code = x.Code,
                CodeId = x.CodeId,
                StatusId = x.StatusId,
                StatusName = x.StatusName
            });
        }

        /// <summary>
        /// Same projection as getOrderArchiveList, but it keeps the caller's filters and sets
        /// ReportFilter on the caller's model.
        /// </summary>
        public IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchModel)
        {
            searchModel.ReportFilter = "OrderArchive";
            return GetOrderList(searchModel).Select(x => new OrderArchiveListModel
            {
                Id = x.Id,
                OrderDate = x.OrderDate,
                ClientName = x.ClientName,
                ClientNo = x.ClientNo,
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                CustomerNo = x.CustomerNo == null ? "New" : x.CustomerNo,
                Country = x.Country,
                City = x.City,
                State = x.State,
                JALRINEXDecisionNo = x.JALRINEXDecisionNo,
                ClientLogNo = x.ClientLogNo,
                PONumber = x.PONumber,
                ShipDate = x.ShipDate,
                CancelDate = x.CancelDate,
                TermsId = x.TermsId,
                TermsName = x.TermsName,
                RequestedAmount = x.RequestedAmount,
                Code = x.Code,
                CodeId = x.CodeId,
                StatusId = x.StatusId,
                StatusName = x.StatusName
            });
        }

        /// <summary>
        /// Soft delete: rows stay in the table with IsActive false, and the user and time are
        /// recorded. Ids with no matching order are ignored, and an empty id list changes nothing.
        /// </summary>
        public void deleteOrderArchiveList(DeleteBaseModel OrderIds)
        {
            using (var UoW = new UnitOfWork(Entities))
            {
                // Contains on the id list becomes a SQL IN clause, so all matching orders load in
                // one query.
                var ToBeDeleted = Entities.Set<Order>().Where(o => OrderIds.Ids.Contains(o.Id));
                foreach (Order ToBeDeletedOrder in ToBeDeleted)
                {
                    ToBeDeletedOrder.IsActive = false;
                    ToBeDeletedOrder.ModifiedBy = OrderIds.DeletedBy;
                    ToBeDeletedOrder.ModifiedOn = DateTimeOffset.Now;
                    Update(ToBeDeletedOrder, true);
                }
                // A single SaveChanges after the loop writes every flagged order together.
                UoW.SaveChanges();
            }
        }
        /// <summary>
        /// Only active reason codes that belong to the pending status.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderPendingRelatedReasonCodeLookUp()
        {
            return Entities.Set<ReasonCodes>().Where(rcod => rcod.IsActive == true && rcod.StatusId == pendingStatusId).OrderBy(rcod => rcod.CodeName)
                .Select(rcod => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)rcod.Id).Trim(),
                    text = rcod.CodeName
                });
        }

        /// <summary>
        /// Unlike the archive projection, this one has no ClientNo and carries IsClient. Code is
        /// also replaced with "New" when CustomerNo is null, so a row with no customer number shows
        /// "New" in both columns.
        /// </summary>
        public IEnumerable<OrderPendingListModel> getOrderPendingList()
        {
            OrderSearchModel searchModel = new OrderSearchModel();
            searchModel.ReportFilter = "OrderPending";
            return GetOrderList(searchModel).Select(x => new OrderPendingListModel
            {
                Id = x.Id,
                OrderDate = x.OrderDate,
                ClientName = x.ClientName,
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                CustomerNo = x.CustomerNo == null ? "New" : x.CustomerNo,
                Country = x.Country,
                City = x.City,
                State = x.State,
                JALRINEXDecisionNo = x.JALRINEXDecisionNo,
                ClientLogNo = x.ClientLogNo,
                PONumber = x.PONumber,
                ShipDate = x.ShipDate,
                CancelDate = x.CancelDate,
                TermsId = x.TermsId,
                TermsName = x.TermsName,
                RequestedAmount = x.RequestedAmount,
                Code = x.CustomerNo == null ? "New" : x.Code,
                CodeId = x.CodeId,
                StatusId = x.StatusId,
                StatusName = x.StatusName,
                IsClient = x.IsClient
            }).OrderByDescending(x => x.OrderDate);
        }

        /// <summary>
        /// Filtered form of getOrderPendingList with the same projection and in-memory OrderDate
        /// sort. It writes "OrderPending" into the caller's model.
        /// </summary>
        public IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchModel)
        {
            searchModel.ReportFilter = "OrderPending";
            return GetOrderList(searchModel).Select(x => new OrderPendingListModel
            {
                Id = x.Id,
                OrderDate = x.OrderDate,
                ClientName = x.ClientName,
                ClientId = x.ClientId,
                CustomerId = x.CustomerId,
                CustomerName = x.CustomerName,
                CustomerNo = x.CustomerNo == null ? "New" : x.CustomerNo,
                Country = x.Country,
                City = x.City,
                State = x.State,
                JALRINEXDecisionNo = x.JALRINEXDecisionNo,
                ClientLogNo = x.ClientLogNo,
                PONumber = x.PONumber,
                ShipDate = x.ShipDate,
                CancelDate = x.CancelDate,
                TermsId = x.TermsId,
                TermsName = x.TermsName,
                RequestedAmount = x.RequestedAmount,
                Code = x.CustomerNo == null ? "New" : x.Code,
                CodeId = x.CodeId,
                StatusId = x.StatusId,
                StatusName = x.StatusName,
                IsClient = x.IsClient
            }).OrderByDescending(x => x.OrderDate);
        }

        /// <summary>
        /// Same soft delete as deleteOrderArchiveList: IsActive false plus modifier and time, saved
        /// with one SaveChanges.
        /// </summary>
        public void deleteOrderPendingList(DeleteBaseModel OrderIds)
        {
            using (var UoW = new UnitOfWork(Entities))
            {
                var ToBeDeleted = Entities.Set<Order>().Where(o => OrderIds.Ids.Contains(o.Id));
                foreach (Order ToBeDeletedOrder in ToBeDeleted)
                {
                    ToBeDeletedOrder.IsActive = false;
                    ToBeDeletedOrder.ModifiedBy = OrderIds.DeletedBy;
                    ToBeDeletedOrder.ModifiedOn = DateTimeOffset.Now;
                    Update(ToBeDeletedOrder, true);
                }
                UoW.SaveChanges();
            }
        }

        /// <summary>
        /// Loads the approved-status reason code ids once, before the loop, so each order is
        /// checked against an in-memory list instead of a query per order.
        /// </summary>
        public void updateOrderPendingList(OrderPendingUpdateModel OrderIds)
        {
            List<int> approvedReasonCodes = Entities.Set<ReasonCodes>().Where(x => x.IsActive == true && x.StatusId == approvedStatusId).Select(s => s.Id).ToList();
            using (var UoW = new UnitOfWork(Entities))
            {
                var tobeupdatedOrderList = OrderIds.OrderList;
                foreach (UpdateOrderReason tobeupdatedOrders in tobeupdatedOrderList)
                {
                    // Each order is fetched by its own query on the same context, so the changes
                    // from earlier iterations stay tracked until the final SaveChanges.
                    var TobeUpdatedOrder = Entities.Set<Order>().Where(o => o.Id == tobeupdatedOrders.OrderId).FirstOrDefault();
                    // The deciding user and time are written to ModifiedBy and ModifiedOn.
                    TobeUpdatedOrder.ModifiedBy = OrderIds.ModifiedBy;
                    TobeUpdatedOrder.ModifiedOn = DateTimeOffset.Now;
                    // Each DateTimeOffset.Now call reads the clock again, so DecisionDate and
                    // ModifiedOn can differ by a few ticks.
                    TobeUpdatedOrder.ReasonCodeId = tobeupdatedOrders.ReasonId;
                    TobeUpdatedOrder.DecisionDate = DateTimeOffset.Now;
                    // Only reasons in the approved list write ApprovedAmount and
                    // OrderApprovedDate. For any other reason these fields keep their earlier
                    // values, and the ApprovedAmount sent with the request is not used.
                    if (approvedReasonCodes != null && approvedReasonCodes.Contains(tobeupdatedOrders.ReasonId))
                    {
                        TobeUpdatedOrder.ApprovedAmount = tobeupdatedOrders.ApprovedAmount;
                        TobeUpdatedOrder.OrderApprovedDate = DateTimeOffset.Now;
                    }
                    // A BillingCollection decision resets the IXRERIA send flag to NotSent, whatever
                    // the code's approved status.
                    if (tobeupdatedOrders.ReasonId == Convert.ToInt32(GlobalEnums.ReasonCode.BillingCollection))
                    {
                        TobeUpdatedOrder.OrdSentToIXRERIA= Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA);
                    }
                    Update(TobeUpdatedOrder, true);
                }
                // All decisions in the request are saved by this single SaveChanges.
                UoW.SaveChanges();
            }
        }

        /// <summary>
        /// Every active reason code, whatever its status, ordered by name.
        /// </summary>
        public IEnumerable<BaseLookup> getOrderReasonCodeLookUp()
        {
            return Entities.Set<ReasonCodes>().Where(rcod => rcod.IsActive == true).OrderBy(rcod => rcod.CodeName)
                .Select(rcod => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)rcod.Id).Trim(),
                    text = rcod.CodeName
                });
        }

        /// <summary>
        /// Returns the same rows, in the same order, as getOrderPendingRelatedReasonCodeLookUp.
        /// </summary>
        public IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp()
        {
            return Entities.Set<ReasonCodes>().Where(rcod => rcod.IsActive == true && rcod.StatusId == pendingStatusId).OrderBy(rcod => rcod.CodeName)
                .Select(rcod => new BaseLookup
                {
                    value = SqlFunctions.StringConvert((decimal)rcod.Id).Trim(),
                    text = rcod.CodeName
                });
        }

        public IEnumerable<BaseLookup> GetPONumberLookup(int ClientId)
        {
            // The cutoff keeps the current time of day, while CreatedOn is cut to midnight. At
            // 10:00 on 15 June the cutoff is 15 March 10:00, so an order created on 15 March is
            // dropped and one created on 16 March is kept.
            DateTime orderDate = DateTime.Now.AddMonths(-3);
            // Only active orders of the given client with a non-empty PO number. Distinct and
            // OrderBy run in SQL, trimming happens in the projection, and ToList runs the query
            // before returning.
            var ActiveOrders = Entities.Set<Order>()
                .Where(x => x.IsActive == true && x.ClientId == ClientId && !string.IsNullOrEmpty(x.PONumber) && DbFunctions.TruncateTime(x.CreatedOn) >= orderDate)
                .Select(x => x.PONumber).Distinct().OrderBy(x => x).Select(i => new BaseLookup { text = i.Trim(), value = i.Trim() }).ToList();
            return ActiveOrders;
        }
        #region Private Methods
        /// <summary>
        /// Runs the shared stored procedure behind the history, archive and pending lists, with
        /// ReportType choosing which list it returns. ToList runs it at once, so any sorting or
        /// projection done by callers happens in memory.
        /// </summary>
        private IEnumerable<OrderHistoryListModel> GetOrderList(OrderSearchModel searchModel)
        {
            // New SqlParameter objects are built on every call, because one parameter instance
            // cannot be added to more than one command.
            SqlParameter ClientId = new SqlParameter("ClientId", searchModel.ClientId);
            SqlParameter CustomerId = new SqlParameter("CustomerId", searchModel.CustomerId);
            SqlParameter CodeId = new SqlParameter("CodeId", searchModel.CodeId);
            SqlParameter StatusId = new SqlParameter("StatusId", searchModel.Status);
            // Text filters treat null and the literal string "null" the same way and send DBNull.
            // Any other value is trimmed, so " PO1 " is sent as "PO1".
            SqlParameter PONumber = (searchModel.PONumber == null || searchModel.PONumber == "null") ? new SqlParameter("PONumber", DBNull.Value) : new SqlParameter("PONumber", searchModel.PONumber.Trim());
            SqlParameter ClientLogNo = (searchModel.ClientLogNo == null || searchModel.ClientLogNo == "null") ? new SqlParameter("ClientLogNo", DBNull.Value) : new SqlParameter("ClientLogNo", searchModel.ClientLogNo.Trim());
            SqlParameter CustomerNo = (searchModel.CustomerNo == null || searchModel.CustomerNo == "null") ? new SqlParameter("CustomerNo", DBNull.Value) : new SqlParameter("CustomerNo", searchModel.CustomerNo.Trim());
            // Date filters with no value are sent as DBNull.
            SqlParameter StartDate = (!searchModel.StartDate.HasValue) ? new SqlParameter("StartDate", DBNull.Value) : new SqlParameter("StartDate", searchModel.StartDate);
            SqlParameter EndDate = (!searchModel.EndDate.HasValue) ? new SqlParameter("EndDate", DBNull.Value) : new SqlParameter("EndDate", searchModel.EndDate);
            SqlParameter OrderSubmitDate = (!searchModel.OrderSubmitDate.HasValue) ? new SqlParameter("OrderSubmitDate", DBNull.Value) : new SqlParameter("OrderSubmitDate", searchModel.OrderSubmitDate);
            SqlParameter CancelDate = (!searchModel.CancelDate.HasValue) ? new SqlParameter("CancelDate", DBNull.Value) : new SqlParameter("CancelDate", searchModel.CancelDate);
            SqlParameter ShipDate = (!searchModel.ShipDate.HasValue) ? new SqlParameter("ShipDate", DBNull.Value) : new SqlParameter("ShipDate", searchModel.ShipDate);
            // Missing amounts are sent as 0, not DBNull. A search with no FromAmount sends
            // @FromAmount = 0.
            SqlParameter FromAmount = new SqlParameter("FromAmount", searchModel.FromAmount.GetValueOrDefault());
            SqlParameter ToAmount = new SqlParameter("ToAmount", searchModel.ToAmount.GetValueOrDefault());
            SqlParameter ReportType = new SqlParameter("ReportType", searchModel.ReportFilter);

            // Parameters bind to the @ names in the EXEC text, so the order of this array does not
            // matter. The order of the names in the EXEC text must match the procedure's declared
            // parameter order, because EXEC passes them by position.
            object[] parameters = new object[] { ClientId, CustomerId, CodeId, StatusId, PONumber, CustomerNo, ClientLogNo, StartDate,
                                             EndDate,OrderSubmitDate, CancelDate, ShipDate, FromAmount, ToAmount, ReportType};
            return ExecuteStoredProcedure<OrderHistoryListModel>(
                "EXEC [JALRINEX_SP_GetOrderHistory] @ClientId,@CustomerId,@CodeId,@StatusId,@PONumber,@CustomerNo,@ClientLogNo,@StartDate,@EndDate," +
                "@OrderSubmitDate,@CancelDate,@ShipDate,@FromAmount,@ToAmount,@ReportType"
                , parameters).ToList();
        }

        #endregion

    }
}
