/*
 * Backs the order history, archive and pending views. Each view has lookups for its status or
 * reason code filters, an unfiltered list, and a list filtered by the shared OrderSearchModel.
 * Archive and pending orders are deleted through a DeleteBaseModel of ids, and pending orders are
 * updated through an OrderPendingUpdateModel. PO numbers can also be looked up for a client.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IOrderListRepository
    {
        IEnumerable<BaseLookup> getOrderHistoryRelatedReasonCodeLookUp();

        IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp();
        IEnumerable<OrderHistoryListModel> getOrderHistoryList();

        IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchvalues);

        IEnumerable<BaseLookup> getOrderArchiveRelatedStatusLookUp();
        IEnumerable<OrderArchiveListModel> getOrderArchiveList();

        IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchvalues);
        IEnumerable<BaseLookup> getOrderPendingRelatedReasonCodeLookUp();
        IEnumerable<OrderPendingListModel> getOrderPendingList();
        IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchvalues);
        /// <summary>
        /// The pending order reason codes have their own lookup, separate from the general order
        /// reason code lookup declared next.
        /// </summary>
        IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp();
        IEnumerable<BaseLookup> getOrderReasonCodeLookUp();

        void deleteOrderArchiveList(DeleteBaseModel OrderIds);

        void deleteOrderPendingList(DeleteBaseModel OrderIds);

        void updateOrderPendingList(OrderPendingUpdateModel OrderIds);

        IEnumerable<BaseLookup> GetPONumberLookup(int ClientId);
    }
}
