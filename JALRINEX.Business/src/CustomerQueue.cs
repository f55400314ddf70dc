/*
 * Runs the customer queue. It lists and searches queued customers, links an order's customer to an
 * existing or a new customer number, marks customers as DBA, and deletes queued orders along with
 * their customers. AssignCustomerNo both links the customer and resubmits the order through a new
 * OrderBusiness, and CustomerSetupAsDBA calls it before changing the customer record.
 * AssignCustomerNo replaces the OrderRep property with a new OrderRepository, so later calls on
 * the same object, such as deleteOrderList or CreateCustomer, use that instance instead of the
 * injected one.
 */
namespace JALRINEX.Business
{
    using AutoMapper;
    using JALRINEX.Models;
    using JALRINEX.Repository;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CustomerQueue : BaseBusiness, ICustomerQueue
    {
        public ICustomerQueueRepository Repository { get; set; }
        public ICustomerDetailRepository CustomerDetailRepository { get; set; }
        public ICustomerClientRelationshipRepository CustomerClientRepository { get; set; }
        public IOrderRepository OrderRep { get; set; }
        
        public CustomerQueue(ICustomerQueueRepository repository, ICustomerDetailRepository customerDetailrepository, ICustomerClientRelationshipRepository customerClientRepository, IOrderRepository orderRep)
        {
            Repository = repository;
            CustomerDetailRepository = customerDetailrepository;
            CustomerClientRepository = customerClientRepository;
            OrderRep = orderRep;

        }

        public IEnumerable<CustomerQueueModel> GetCustomerList()
        {
            return Repository.GetCustomerList();
        }

        public IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model)
        {
            return Repository.GetCustomerSearchResult(model);
        }

        public IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip)
        {
            return Repository.GetMasterCustomerList(name, phone, cityStateZip);
        }

        public ResponseModel AssignCustomerNo(CustomerQueueModel model)
        {
            // model.Id is the order. For a DBA, the customer comes from ReferenceId, which throws
            // InvalidOperationException if it has no value; otherwise it comes from CustomerId.
            if (model.IsDBA)
            {
                OrderRep.AssignCustomer(model.ReferenceId.Value, model.Id);
            }
            else
            {
                OrderRep.AssignCustomer(model.CustomerId, model.Id);
            }


            #region "Re-submitt the order"
            JALRINEX.Models.Order order = OrderRep.GetById(model.Id);
            // From here on, this object's order repository is a newly created one. The order was
            // already read through the injected repository on the line above.
            OrderRep = new OrderRepository();
            // A local AutoMapper configuration is built on every call, so no other maps are
            // touched.
            var mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<JALRINEX.Models.Order, OrderDetailModel>(); // Mapping for Entity to View Model
            }).CreateMapper();
            var objOrder = mapper.Map<JALRINEX.Models.Order, OrderDetailModel>(order, new OrderDetailModel());
            OrderSubmissionModel orderModel = new OrderSubmissionModel();
            List<OrderDetailModel> NewOrderList = new List<OrderDetailModel>();
            NewOrderList.Add(objOrder);
            orderModel.OrderList = NewOrderList;
            orderModel.CreatedBy = model.CreatedBy;
            // The order is wrapped in a one-item submission that carries the caller's CreatedBy,
            // then sent through a new OrderBusiness built on the new repository.
            OrderBusiness ordBiz = new OrderBusiness(OrderRep);
            ordBiz.SubmitOrder(orderModel);
            #endregion

            return new ResponseModel() { Message = JALRINEXResources.AssignCustomer, Status = 1 };
        }

        public ResponseModel CreateCustomer(CustomerQueueModel model)
        {
            #region "Create a CustomerNo and Assign to the Customer"
            // The last number plus one, padded to seven digits: "0000041" becomes "0000042". The
            // last number must parse as an integer. Reading it and creating share one serializable
            // transaction, so two calls at once cannot both commit the same number.
            using (IUnitOfWork numbering = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                model.CustomerNo = String.Format("{0:0000000}", Int32.Parse(CustomerDetailRepository.GetLastCustomerNo()) + 1);
                CustomerDetailRepository.CreateCustomer(model.OrdCustomerId, model.CustomerNo);
                numbering.SaveChanges();
            }
            #endregion

            #region "Assignn the MasterLoanNo to the Customer"
            // Runs after the numbering transaction has been disposed, and uses a newly created
            // SubLoanSetupRepository rather than an injected one.
            var MasterLoanId = new SubLoanSetupRepository().GetMasterLoanNoforClient(model.OrdClientId);
            CustomerClientRepository.UpdateCustomerClientRelationship(model.OrdCustomerId, model.CustomerNo, model.OrdClientId, MasterLoanId);
            #endregion

            #region "Update Order Status to Sent to IXRERIA and Re-SubmittOrder"
            // Sets the order identified by model.Id to ready-to-send, with its sent flag set to
            // AlreadySent.
            OrderRep.UpdateOrder(Convert.ToInt32(GlobalEnums.GeneralOrderStatus.ReadyToSendToIXRERIA), Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.AlreadySent), model.Id);
            #endregion

            return new ResponseModel() { Message = JALRINEXResources.CustomerCreate, Status = 1 };
        }


        public ResponseModel deleteOrderList(CustomerQueueDeleteModel model)
        {
            // Orders are deleted before customers, both from the same delete model, and the
            // response reports Id 0.
            OrderRep.deleteOrderList(model);
            CustomerDetailRepository.deleteCustomerList(model);
            return new ResponseModel() { Id = 0, Message = "Orders " + JALRINEXResources.Deleted, Status = 1 };
        }

        public ResponseModel CustomerSetupAsDBA(CustomerQueueModel model)
        {
            // The ResponseModel it returns is discarded. Which customer it links still depends on
            // model.IsDBA.
            AssignCustomerNo(model);

            #region "Update the Order as DBA"
            JALRINEX.Models.CustomerDetail customer = CustomerDetailRepository.GetById(model.OrdCustomerId);
            customer.ReferenceId = model.CustomerId;
            customer.IsDBA = true;
            // CreatedOn and CreatedBy are overwritten with the current time and the caller.
            // ReferenceId points the order's customer at model.CustomerId.
            customer.CreatedOn = DateTimeOffset.Now;
            customer.CreatedBy = model.CreatedBy;
            CustomerDetailRepository.Save(customer);
            #endregion

            return new ResponseModel() { Message = JALRINEXResources.CustomerSetupAsDBA, Status = 1 };
        }
    }
}
