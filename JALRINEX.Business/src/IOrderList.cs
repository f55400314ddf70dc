/*
 * Declares order history, archive and pending queries, grouped by list. Lookups come back either
 * as BaseLookup sequences or bundled in a ResultModel, and the filtered lists are all driven by
 * one shared OrderSearchModel. Client variants take an int clientId to narrow the lookups. Deletes
 * take a DeleteBaseModel and the pending update takes an OrderPendingUpdateModel, and all of them
 * report through a ResponseModel.
 */
using System.Collections.Generic;
using System.Transactions;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Common;
using System.Web;
using System.Windows.Forms;

namespace JALRINEX.Business
{
    public interface IOrderList
    {
        IEnumerable<BaseLookup> getOrderHistoryRelatedReasonCodeLookUp();
        IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp();
        ResultModel GetOrderHistoryListLookUp();
        ResultModel GetClientOrderHistoryListLookUp(int clientId);
        IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchvalues);

        IEnumerable<BaseLookup> getOrderArchiveRelatedStatusLookUp();
        ResultModel GetOrderArchiveListLookUp();
        /// <summary>
        /// Although it sits among the archive members, this returns pending-list lookups for one
        /// client.
        /// </summary>
        ResultModel GetClientOrderPendingListLookUps(int clientId); 
        IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchvalues);

        IEnumerable<BaseLookup> getOrderPendingRelatedReasonCodeLookUp();
        ResultModel GetOrderPendingLookUps();
        IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchvalues);

        IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp();
        IEnumerable<BaseLookup> getOrderReasonCodeLookUp();
       IEnumerable<BaseLookup> GetPONumberLookup(int CLientId);

        ResponseModel deleteOrderArchiveList(DeleteBaseModel OrderIds);
        ResponseModel deleteOrderPendingList(DeleteBaseModel OrderIds);

        ResponseModel updateOrderPendingList(OrderPendingUpdateModel OrderIds);

    }
}
