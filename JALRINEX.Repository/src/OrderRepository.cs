/*
 * Builds order-processing data and saves orders through one Entity Framework context, which the
 * constructor creates and also hands to the base repository. Because of that, the LINQ queries
 * here and the base Create, Update and ExecuteStoredProcedure calls share one change tracker.
 * GetOrderProcessDetail joins relationships, credit insurance, invoices, assignments and orders
 * into an OrderProcessModel of limits, open amounts and the day's latest decision number. The
 * write methods wrap base Create or Update calls in a UnitOfWork over that context and commit with
 * SaveChanges. Other methods run stored procedures, move an order to another customer while
 * deactivating the old customer, and soft-delete orders by clearing IsActive.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using JALRINEX.Models;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using JALRINEX.Common;
#endregion

namespace JALRINEX.Repository
{
    /// <summary>
    /// Orders are keyed by int, and the code below treats an Id above 0 as an order that already
    /// exists.
    /// </summary>
    public class OrderRepository : EntityFrameworkRepository<Order, int>, IOrderRepository
    {
        /// <summary>
        /// Entities and the base DbContext point to the same context only as set in the
        /// constructor, so assigning Entities later would leave the base calls on the old context.
        /// </summary>
        public DbContext Entities { get; set; }
        public OrderRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }

        // For Orders
        public OrderProcessModel GetOrderProcessDetail(int customerId, int clientId)
        {
            #region Get Relational Model
            // The query is deferred, and it is enumerated again for the credit code and for the
            // client limit, so each use runs its own SQL against active rows for this exact
            // customer and client pair.
            var custCreditRelation = from custrelation in Entities.Set<CustomerClientRelationship>()
                                     join cust in Entities.Set<CustomerClientCreditInsurance>() on custrelation.Id equals cust.CustomerClientId
                                     where custrelation.CustomerId == customerId && custrelation.ClientId == clientId && custrelation.IsActive == true
                                     select new { custrelation, cust };
            // Maps each matching credit insurance row to its code name, and only the first name is
            // read further down.
            var creditCode = from h in custCreditRelation
                             join creditcode in Entities.Set<CreditCode>() on h.cust.CreditCodeId equals creditcode.Id
                             select creditcode.CreditCodeName;
            #endregion


            #region Refactor calculation: Reserve Approved orders (Outstanding AR) + Approved orders

            #region Outstanding AR

            // 16-Pending state orders for a specific client and customer
            var ptransitOrder = from inv in Entities.Set<Invoice>().Where(x => x.IsPaid == false && x.IsActive == true && x.IsChargeBack == false && x.CustomerId == customerId)
                                join asg in Entities.Set<Assignment>().Where(x => x.ClientId == clientId && x.WorkFlowRuleId == 16 && x.IsActive == true && x.IsArchive == false)
                                on inv.AssignmentId equals asg.Id
                                select inv.GrossAmount;
            // DefaultIfEmpty(0) gives a single zero row when no invoice matches, so the sum is 0
            // rather than empty; for example, invoices of 100 and 250 give 350. Sum runs here at
            // once, whether or not the customer turns out to be refactored.
            decimal pendingApprovalOrders = ptransitOrder.DefaultIfEmpty(0).Sum().Value;

            #endregion

            // Approved orders
            var ord = from o in Entities.Set<Order>().Where(x => x.IsActive == true && x.IsArchive == false && x.ClientId == clientId && x.CustomerId == customerId)
                      join reasoncode in Entities.Set<ReasonCodes>() on o.ReasonCodeId equals reasoncode.Id
                      join ordStatus in Entities.Set<OrderStatus>().Where(x => x.Id == 2) on reasoncode.StatusId equals ordStatus.Id
                      select o.ApprovedAmount;

            // An order counts only when its reason code maps to the status with Id 2, and it uses
            // the same zero default as the invoice sum above.
            decimal approvedOrders = ord.DefaultIfEmpty(0).Sum().Value;
            #endregion


            // Null when the pair has no active relationship with a credit insurance row; otherwise
            // it holds the first row's client limit.
            OrderProcessModel CreditData = custCreditRelation.Select(cust => new OrderProcessModel
            {
                RefactorClientLimit = cust.cust.RefactorClientLimit
            }).FirstOrDefault();

            // Takes the customer's first credit insurance row joined to its code through LineType,
            // and gives null when there is none.
            OrderProcessModel cicCustCreditInsurance = (from cust in Entities.Set<CustomerCreditInsurance>().Where(x => x.CustomerId == customerId)
                                                        join code in Entities.Set<CreditCode>() on cust.LineType equals code.Id
                                                        select new OrderProcessModel
                                                    {
                                                        RefactorApprovedLimit = cust.ApprovedLimit,
                                                        LineType = code.CreditCodeName,
                                                        YLineCodeId = cust.LineType
                                                    }).FirstOrDefault();
            // The model is built fresh, so when the customer is not refactored it carries only the
            // decision number, and every other property keeps its default.
            OrderProcessModel processDetail = new OrderProcessModel();
            // True if any insurance row of the customer is flagged Refactored, and only then are
            // the fields below filled.
            processDetail.RefactorCustomer = Entities.Set<CustomerCreditInsurance>().Any(x => x.CustomerId == customerId && x.Refactored == true);
            if (processDetail.RefactorCustomer == true)
            {
                processDetail.CustomerNo = Entities.Set<CustomerDetail>().Where(x => x.Id == customerId).Select(cust => cust.CustomerNo).FirstOrDefault();
                processDetail.ClientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).Select(client => client.ClientNo).FirstOrDefault();
                if (cicCustCreditInsurance != null)
                {
                    // Looks the code Id up again by its name, so if two codes share a name, the
                    // first one found wins.
                    processDetail.YLineCodeId = Entities.Set<CreditCode>().Where(x => x.CreditCodeName == cicCustCreditInsurance.LineType).Select(creditcode => creditcode.Id).FirstOrDefault();
                }
                // NewCustomer means an active customer row whose CustomerNo equals the empty
                // string.
                processDetail.NewCustomer = Entities.Set<CustomerDetail>().Any(x => x.Id == customerId && x.IsActive == true && x.CustomerNo == "");
                // Counts only an active relationship that has a CustClientCode other than the
                // empty string.
                processDetail.CustomerRelationship = Entities.Set<CustomerClientRelationship>().Any(x => x.CustomerId == customerId && x.ClientId == clientId && x.IsActive == true && x.CustClientCode != "");
                // Falls back to "" and 0 so callers never read null here; a customer without an
                // insurance row gets LineType "" and an approved limit of 0.
                processDetail.LineType = (cicCustCreditInsurance == null || cicCustCreditInsurance.LineType == null) ? "" : cicCustCreditInsurance.LineType;
                processDetail.RefactorApprovedLimit = (cicCustCreditInsurance != null && cicCustCreditInsurance.RefactorApprovedLimit != null) ? cicCustCreditInsurance.RefactorApprovedLimit : 0; 
                if (CreditData != null)
                {
                    // Without an active relationship this property keeps its default value.
                    processDetail.RefactorClientLimit = (CreditData != null && CreditData.RefactorClientLimit != null) ? CreditData.RefactorClientLimit : 0;
                }
                processDetail.RefactorCreditCode = creditCode.FirstOrDefault();
                // Both totals were already computed above, so this branch only copies them.
                processDetail.OutStandingAR = pendingApprovalOrders;
                processDetail.ApprovedOrders = approvedOrders;
            }

            // Copies today's highest existing decision number, or "" when there is none; nothing
            // is incremented here.
            processDetail.JALRINEXDecisionNo = GetJALRINEXDesissionNo();
            return processDetail;
        }
        /// <summary>
        /// Orders are created or updated one by one, and all of them are written in the single
        /// SaveChanges at the end.
        /// </summary>
        public void Save(IEnumerable<Order> OrderList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                foreach (Order order in OrderList)
                {
                    if (order.Id > 0)
                    {
                        this.Update(order, true);
                    }
                    else
                    {
                        this.Create(order);
                    }
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Both procedures get the same one-element parameter array.
        /// </summary>
        public CreditOrderModel GetCustomerOrder()
        {
            var parameters = new object[1];

            // ToList runs each procedure once and materializes its rows before they are added to
            // the model.
            var customerList = this.ExecuteStoredProcedure<CustomerRecordModel>("EXEC [JALRINEX_SP_CreditCustomerList] ", parameters).ToList();
            var orderList = this.ExecuteStoredProcedure<CreditOrderRecordModel>("EXEC [JALRINEX_SP_CreditOrderList] ", parameters).ToList();
            var CreditOrderModel = new CreditOrderModel();
            CreditOrderModel.CustomerList.AddRange(customerList);
            CreditOrderModel.OrderList.AddRange(orderList);
            return CreditOrderModel;
        }
        public void UpdateOrderSentToIXRERIAFlag()
        {
            var parameters = new object[1];
            // Runs right away on the shared context with no unit of work, apart from any pending
            // tracked changes.
            DbContext.Database.ExecuteSqlCommand("exec JALRINEX_SP_UpdateOrderSentToIXRERIAFlag", parameters);
        }
        /// <summary>
        /// Writes the sent flag on the order with orderId, then commits it through the unit of
        /// work.
        /// </summary>
        public void UpdateOrder(int orderStatus, int orderSentToIXRERIA, int orderId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                var Order = Entities.Set<Order>().Where(ord => ord.Id.Equals(orderId)).FirstOrDefault();

                Order.OrdSentToIXRERIA = orderSentToIXRERIA;
                this.Update(Order, true);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Moves an order to customerId, then deactivates the previous customer and its
        /// relationship with the order's client. The outer unit of work is created with
        /// Serializable isolation and is committed last, after the inner one.
        /// </summary>
        public void AssignCustomer(int customerId, int orderId)
        {
            using (IUnitOfWork unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork1 = new UnitOfWork(Entities, true))
                {
                    // These stay 0 when the order is not found, which skips both deactivation
                    // blocks. For example, order 7 on customer 12 and client 3, moved to customer
                    // 20, deactivates customer 12 and the relationship (12, 3).
                    int custId = 0;
                    int clientId = 0;
                    var orders = Entities.Set<Order>().Where(ord => ord.Id.Equals(orderId)).FirstOrDefault();
                    if (orders != null)
                    {
                        custId = orders.CustomerId;
                        clientId = orders.ClientId;
                        orders.CustomerId = customerId;
                        this.Update(orders, true);
                    }
                    if (custId > 0)
                    {
                        var customer = Entities.Set<CustomerDetail>().Where(cust => cust.Id == custId).FirstOrDefault();
                        if (customer != null)
                        {
                            customer.IsActive = false;
                            // Marking the entry Modified makes the direct SaveChanges that follows
                            // write the change straight away, inside the outer unit of work.
                            this.Entities.Entry(customer).State = System.Data.Entity.EntityState.Modified;
                            Entities.SaveChanges();
                        }
                    }
                    if (custId > 0 && clientId > 0)
                    {
                        // Only the first relationship found for the old pair is deactivated.
                        var Relation = Entities.Set<CustomerClientRelationship>().Where(relation => relation.CustomerId == custId && relation.ClientId == clientId).FirstOrDefault();
                        if (Relation != null)
                        {
                            Relation.IsActive = false;
                            this.Entities.Entry(Relation).State = System.Data.Entity.EntityState.Modified;
                            Entities.SaveChanges();
                        }
                    }
                    unitOfWork1.SaveChanges();
                }
                unitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Soft-deletes every order whose Id appears in OrderIds.OrderIds, recording who deleted it
        /// and when.
        /// </summary>
        public void deleteOrderList(CustomerQueueDeleteModel OrderIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                // Contains on the id collection becomes a SQL IN filter; ids that match no order
                // are simply ignored.
                var ordList = Entities.Set<Order>().Where(o => OrderIds.OrderIds.Contains(o.Id));

                foreach (var x in ordList)
                {
                    x.IsActive = false;
                    x.ModifiedBy = OrderIds.DeletedBy;
                    // Uses the local clock and offset of the machine running the code.
                    x.ModifiedOn = System.DateTimeOffset.Now;
                    this.Update(x, true);
                }
                unitOfWork.SaveChanges();
            }

        }
        /// <summary>
        /// Creates or updates a single order and returns its Id.
        /// </summary>
        public int Save(Order order)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                if (order.Id > 0)
                {
                    this.Update(order, true);
                }
                else
                {
                    this.Create(order);
                }
                unitOfWork.SaveChanges();
                // Read after SaveChanges so that the Id returned is the one the save assigned, for
                // a new order as well as an existing one.
                return order.Id;
            }
        }

        public string GetJALRINEXDesissionNo()
        {
            var date = DateTime.Now.Date;
            // The longest, then highest, number is the last one, so "...-10000" outranks "...-9999".
            // TruncateTime keeps the compare in SQL; the date comes from the server clock's local
            // day. Two callers reading before either saves can get the same value back.
            string JALRINEXDecisionNo = this.Entities.Set<Order>().Where(x => DbFunctions.TruncateTime(x.OrderDate) == date && x.JALRINEXDecisionNo != null).OrderByDescending(x => x.JALRINEXDecisionNo.Length).ThenByDescending(x => x.JALRINEXDecisionNo).Select(x => x.JALRINEXDecisionNo).FirstOrDefault();


            // When no order today has a decision number, the empty string is returned in place of
            // null.
            if (JALRINEXDecisionNo == null)
            {
                return "";
            }
            else
            {
                return JALRINEXDecisionNo;
            }

        }
    }

}
