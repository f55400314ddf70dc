/*
 * Serves the order history, archive and pending-order screens. Lookup methods gather lists from
 * the client detail service, the customer detail service and the order list repository into one
 * ResultModel, each list stored under a name. The remaining methods pass search models, delete
 * lists and pending updates straight to the repository. Write methods wrap the repository call in
 * a ResponseModel with Id 0, Status 1 and a fixed message, returned only if the call does not
 * throw.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class OrderList : IOrderList
    {
        /// <summary>
        /// All three dependencies come from the constructor and are publicly settable, so replacing
        /// one changes every later call on the instance.
        /// </summary>
        public IOrderListRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public ICustomerDetail CustomerDetail { get; set; }

        public OrderList(IOrderListRepository repository, IClientDetail clientDetail, ICustomerDetail customerDetail)
        {
            this.Repository = repository;
            this.ClientDetail = clientDetail;
            this.CustomerDetail = customerDetail;
        }

        #region Order History

        /// <summary>
        /// Bundle for the all-clients history view: receivable-type clients plus history reason
        /// codes and statuses, each stored under the key given here.
        /// </summary>
        public ResultModel GetOrderHistoryListLookUp()
        {
            var lookUpObj = new ResultModel()
            {
                Lookups = { { "ClientList", ClientDetail.GetReceivableTypeClientLookUp() }, { "ReasonCode", Repository.getOrderHistoryRelatedReasonCodeLookUp() }, { "StatusList", Repository.getOrderHistoryRelatedStatusLookUp() } }
            };
            return lookUpObj;
        }

        /// <summary>
        /// Per-client variant: the client list is replaced by that client's customers, while reason
        /// codes and statuses match the all-clients bundle.
        /// </summary>
        public ResultModel GetClientOrderHistoryListLookUp(int clientId)
        {
            var lookUpObj = new ResultModel()
            {
                Lookups = { { "CustomerList", CustomerDetail.GetCustomerforLookup(clientId) }, { "ReasonCode", Repository.getOrderHistoryRelatedReasonCodeLookUp() }, { "StatusList", Repository.getOrderHistoryRelatedStatusLookUp() } }
            };
            return lookUpObj;
        }

        public IEnumerable<OrderHistoryListModel> getOrderHistoryFilteredList(OrderSearchModel searchvalues)
        {
            return Repository.getOrderHistoryFilteredList(searchvalues);
        }

        public IEnumerable<BaseLookup> getOrderHistoryRelatedStatusLookUp()
        {
            return Repository.getOrderHistoryRelatedStatusLookUp();
        }

        public IEnumerable<BaseLookup> getOrderHistoryRelatedReasonCodeLookUp()
        {
            return Repository.getOrderHistoryRelatedReasonCodeLookUp();
        }
        #endregion

        #region order archives

        /// <summary>
        /// The archive bundle reuses the history reason codes but takes its statuses from the
        /// archive-specific lookup.
        /// </summary>
        public ResultModel GetOrderArchiveListLookUp()
        {
            var lookUpObj = new ResultModel()
            {
                Lookups = { { "ClientList", ClientDetail.GetReceivableTypeClientLookUp() }, { "ReasonCode", Repository.getOrderHistoryRelatedReasonCodeLookUp() }, { "StatusList", Repository.getOrderArchiveRelatedStatusLookUp() } }
            };
            return lookUpObj;
        }


        public IEnumerable<OrderArchiveListModel> getOrderArchiveFilteredList(OrderSearchModel searchvalues)
        {
            return Repository.getOrderArchiveFilteredList(searchvalues);
        }

        /// <summary>
        /// The message joins a fixed prefix with the shared Deleted resource; Status 1 is returned
        /// without inspecting what the repository removed.
        /// </summary>
        public ResponseModel deleteOrderArchiveList(DeleteBaseModel OrderIds)
        {
            Repository.deleteOrderArchiveList(OrderIds);
            ResponseModel response = new ResponseModel() { Id = 0, Message = "Archive Orders " + JALRINEXResources.Deleted , Status = 1 };
            return response;
        }

        public IEnumerable<BaseLookup> getOrderArchiveRelatedStatusLookUp()
        {
            return Repository.getOrderArchiveRelatedStatusLookUp();
        }

        #endregion

        #region pending orders


        /// <summary>
        /// Pending bundles carry no status list; this per-client one holds only customers and
        /// pending reason codes.
        /// </summary>
        public ResultModel GetClientOrderPendingListLookUps(int clientId)
        {
            var lookUpObj = new ResultModel()
            {
                Lookups = { { "CustomerList", CustomerDetail.GetCustomerforLookup(clientId) }, { "ReasonCode", Repository.getOrderPendingRelatedReasonCodeLookUp() } }
            };
            return lookUpObj;
        }
        /// <summary>
        /// The all-clients pending bundle adds every reason code under AllReasonCode next to the
        /// pending-only list.
        /// </summary>
        public ResultModel GetOrderPendingLookUps()
        {
            var lookUpObj = new ResultModel()
            {
                Lookups = { { "ClientList", ClientDetail.GetReceivableTypeClientLookUp() }, { "ReasonCode", Repository.getOrderPendingRelatedReasonCodeLookUp() }, { "AllReasonCode", Repository.getOrderReasonCodeLookUp() } }
            };
            return lookUpObj;
        }
        public IEnumerable<OrderPendingListModel> getOrderPendingFilteredList(OrderSearchModel searchvalues)
        {
            return Repository.getOrderPendingFilteredList(searchvalues);
        }
        public ResponseModel deleteOrderPendingList(DeleteBaseModel OrderIds)
        {
            Repository.deleteOrderPendingList(OrderIds);
            ResponseModel response = new ResponseModel() { Id = 0, Message = "Pending Orders " + JALRINEXResources.Deleted, Status = 1 };
            return response;
        }

        /// <summary>
        /// update pending orderlist
        /// </summary>
        /// <param name="OrderIds"></param>
        /// <returns></returns>
        public ResponseModel updateOrderPendingList(OrderPendingUpdateModel OrderIds)
        {
            // Same response shape as the deletes, with the Updated resource in the message.
            Repository.updateOrderPendingList(OrderIds);
            ResponseModel response = new ResponseModel() { Id = 0, Message = "Pending Orders " + JALRINEXResources.Updated, Status = 1 };
            return response;
        }

        /// <summary>
        /// get pending order reason 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BaseLookup> getOrderPendingRelatedReasonCodeLookUp()
        {
            return Repository.getOrderPendingRelatedReasonCodeLookUp();
        }

        public IEnumerable<BaseLookup> getOrderReasonCodeLookUp()
        {
            return Repository.getOrderReasonCodeLookUp();
        }

        public IEnumerable<BaseLookup> getPendingOrderReasonCodeLookUp()
        {
            return Repository.getPendingOrderReasonCodeLookUp();
        }

        #endregion
        /// <summary>
        /// PO numbers for one client, returned as the repository gives them.
        /// </summary>
        public IEnumerable<BaseLookup> GetPONumberLookup(int ClientId)
        {
            return Repository.GetPONumberLookup(ClientId);
        }
    }
}
