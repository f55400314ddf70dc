/*
 * Looks up client orders and saves a client order detail in one of two ways: as an Order built and
 * inserted here, or as a one-line order handed to OrderBusiness for submission. Reads pass
 * straight to the injected client-order repository, except the filtered search, which normalises
 * the phone first. Save picks its path by CustomerType. On the direct path it stamps a decision
 * number read from the order repository just before the insert, so each new number depends on the
 * last one stored.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AutoMapper;

namespace JALRINEX.Business
{
    public class ClientOrder : BaseBusiness, IClientOrder
    {
        public IClientOrderRepository Repository { get; set; }
        public IOrderRepository OrderRepository { get; set; }

        public IAddressCleaner AddressCleaner { get; set; }
        public ClientOrder(IClientOrderRepository repository, IOrderRepository orderRepository,
            IAddressCleaner addressCleaner)
        {
            Repository = repository;
            OrderRepository = orderRepository;
            AddressCleaner = addressCleaner;
        }

        public IEnumerable<ClientOrderModel> GetClientOrderList()
        {
            return Repository.GetClientOrderList();
        }
        public IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel SearchValue)
        {
            // Only a non-null phone is touched: it is lowercased, passed through CleanPhone, and
            // written back into the caller's search model, so the caller sees the changed value
            // after the call.
            if (SearchValue.Phone != null)
                SearchValue.Phone = AddressCleaner.CleanPhone(SearchValue.Phone.ToLower());
            return Repository.GetCustomerFilteredList(SearchValue);
        }
        public IEnumerable<ClientOrderModel> SelectCustomerByName(int customerName)
       {
            return Repository.SelectCustomerByName(customerName);
        }
        public IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId)
        {
            return Repository.SelectCustomerByNumber(customerId);
        }
      
        /// <summary>
        /// On the direct paths this returns the new Order id with Status 1; on the other path the
        /// response comes entirely from OrderBusiness.SubmitOrder.
        /// </summary>
        public ResponseModel Save(ClientOrderDetailModel model)
        {
            int Id;
            // Customer types 1 and 2 both save an Order right away with the reason code and IXRERIA
            // status for a modified or adjusted limit. Any other type goes through the normal
            // order submission.
            if (model.CustomerType == 1) {
                // A local AutoMapper configuration is built on every call. The UseValue values
                // such as CreatedBy and the current time are fixed when it is built, so the map
                // must be set up again before each Map.
                var mapper = new MapperConfiguration(x =>
                           x.CreateMap<ClientOrderDetailModel, JALRINEX.Models.Order>()
                           .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                           .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                            .ForMember(y => y.ReasonCodeId, y => y.UseValue(Convert.ToInt32(GlobalEnums.ReasonCode.ModifiedAdjustedLimit)))
                           .ForMember(y => y.OrderDate, y => y.UseValue(DateTimeOffset.Now))
                           .ForMember(y => y.OrdSentToIXRERIA, y => y.UseValue(Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.ModifyAdjustedLimit)))).CreateMapper();

                // Mapping onto a fresh Order copies the model's matching properties and then
                // applies the fixed values configured above.
                var order = mapper.Map<ClientOrderDetailModel, JALRINEX.Models.Order>(model, new JALRINEX.Models.Order());
                // The decision number is set after Map so the mapping cannot overwrite it. It is
                // taken before Save, while the latest stored number still belongs to the previous
                // order.
                order.JALRINEXDecisionNo = SetDecissionNo();
                Id = OrderRepository.Save(order);

                return new ResponseModel { Id = Id, Message = (JALRINEXResources.OrderSubmittedSuccessfully), Status = 1 };
            }
            else if (model.CustomerType == 2) {
                // This sets the same members to the same fixed values as the type 1 branch, only
                // listed in a different order, so both branches produce the same Order.
                var mapper = new MapperConfiguration(x =>
                          x.CreateMap<ClientOrderDetailModel, JALRINEX.Models.Order>()
                          .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                          .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                          .ForMember(y => y.OrderDate, y => y.UseValue(DateTimeOffset.Now))
                          .ForMember(y => y.ReasonCodeId, y => y.UseValue(Convert.ToInt32(GlobalEnums.ReasonCode.ModifiedAdjustedLimit)))
                          .ForMember(y => y.OrdSentToIXRERIA, y => y.UseValue(Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.ModifyAdjustedLimit)))).CreateMapper();

                var order = mapper.Map<ClientOrderDetailModel, JALRINEX.Models.Order>(model, new JALRINEX.Models.Order());
                order.JALRINEXDecisionNo = SetDecissionNo();
                Id = OrderRepository.Save(order);

                return new ResponseModel { Id = Id, Message = (JALRINEXResources.OrderSubmittedSuccessfully), Status = 1 };
            }
            else
            {
                // TermId is filled from the model's TermsId because the source and target names
                // differ, so AutoMapper would not match them by name.
                var mapper = new MapperConfiguration(x =>
                 x.CreateMap<ClientOrderDetailModel, OrderDetailModel>()
                 .ForMember(y => y.TermId, y => y.UseValue(model.TermsId))
                 .ForMember(y => y.CreatedBy, y => y.UseValue(model.CreatedBy))
                 .ForMember(y => y.OrderDate, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();

                var orderDetailModel = mapper.Map<ClientOrderDetailModel, OrderDetailModel>(model, new OrderDetailModel());
                List<OrderDetailModel> orderDetailModels = new List<OrderDetailModel>();
                orderDetailModels.Add(orderDetailModel);
                // From here on this instance holds a newly constructed OrderRepository instead of
                // the one given to the constructor, for this call and every later call on the same
                // object, including SetDecissionNo.
                OrderRepository = new OrderRepository();
                var objorderBusiness = new OrderBusiness(OrderRepository);
                var orderSubmission = new OrderSubmissionModel
                {
                    ClientId = model.ClientId,
                    CustomerId = model.CustomerId,
                    CustomerNo = model.CustomerNo,
                    CreatedBy = model.CreatedBy,
                    OrderList = orderDetailModels
                };
                return objorderBusiness.SubmitOrder(orderSubmission);

            }
        }

        /// <summary>
        /// Builds the next decision number in the form yy-MMdd-NNNN from today's date and the last
        /// stored number.
        /// </summary>
        private string SetDecissionNo()
        {
            string refNo = OrderRepository.GetJALRINEXDesissionNo();
            if (refNo == string.Empty)
            {
                // With no stored number the counter starts at 1, which {0:0000} pads to 0001.
                return DateTimeOffset.Now.ToString("yy-MMdd") + '-' + string.Format("{0:0000}", 1);
            }
            else
            {
                // The counter is every character from index 8 of the last number, so 24-0307-0041
                // gives 24-MMdd-0042. The counter never resets when the date changes, and past 9999
                // it grows to five digits.
                return DateTimeOffset.Now.ToString("yy-MMdd") + '-' + string.Format("{0:0000}", Convert.ToInt32(refNo.Substring(8)) + 1);

            }
        }
    }
}
