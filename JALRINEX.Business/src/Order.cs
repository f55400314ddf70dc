/*
 * Decides and stores credit orders submitted in a batch. SubmitOrder maps each incoming order to a
 * data-model order and loads its customer and client process detail from the repository.
 * ProcessOrder then assigns a decision number and sets the reason code, the sent-to-IXRERIA flag
 * and the decision date, after which the order is saved. ProcessOrder first runs
 * OrderDecisionBasedOnRelationship, which checks the order against limits or, when no
 * customer–client relationship exists, creates one and computes a credit-line allocation; credit
 * codes checked afterwards can override that outcome. The running decision number and order
 * counter are shared across the batch through ref parameters, while secondary repositories are
 * created inside the methods instead of being injected.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class OrderBusiness : BaseBusiness, IOrder
    {
        /// <summary>
        /// Injected through the constructor; it supplies process details, saves each order and
        /// serves the pass-through calls at the end of the class.
        /// </summary>
        public IOrderRepository Repository { get; set; }

        public OrderBusiness(IOrderRepository repository)
        {
            this.Repository = repository;
        }
        /// <summary>
        /// Processes and saves each order in OrderList in turn, one Save per order, and returns
        /// Status 1 once the loop completes; an exception in any step stops the loop after earlier
        /// orders have already been passed to Save.
        /// </summary>
        public ResponseModel SubmitOrder(OrderSubmissionModel OrderDetail)
        {
            List<Models.Order> orderlist = new List<Models.Order>();
            string jalriNexDecisionNo = "";
            // Start values for numbering: with the counter at 1, GetJALRINEXDecisionNo ignores the
            // empty string and takes the repository's last decision number as the base for the
            // first new order.
            int ordNum = 1;
            foreach (var order in OrderDetail.OrderList)
            {
                //Map Data from OrderDetailModel (ViewModel) to ModelOrder(DataModel)
                Models.Order result = EntityMapper.Map(order);
                result.CreatedBy = OrderDetail.CreatedBy;
                result.TermsId = order.TermId;
                result.OrderDate = System.DateTimeOffset.Now;

                OrderProcessModel orderDecision = new OrderProcessModel();
                //get the ClientCode and customercode
                orderDecision = this.Repository.GetOrderProcessDetail(order.CustomerId, order.ClientId);
                // ProcessOrder advances ordNum and jalriNexDecisionNo by ref, so the numbering
                // carries across orders of the same batch.
                ProcessOrder(ref jalriNexDecisionNo, ref ordNum, order, result, orderDecision);
                // Saved only after ProcessOrder so the stored row carries the decision number,
                // reason code and dates set on result.
                this.Repository.Save(result);
            }

            ResponseModel response = new ResponseModel() { Message = JALRINEXResources.OrderSubmittedSuccessfully, Status = 1 };
            return response;
        }

        #region Process Order
        /// <summary>
        /// process the order
        /// </summary>
        /// <param name="JALRINEXDecisionNo"></param>
        /// <param name="ordnum"></param>
        /// <param name="order"></param>
        /// <param name="orderdet"></param>
        /// <param name="orderDecision"></param>
        private void ProcessOrder(ref string JALRINEXDecisionNo, ref int ordnum, OrderDetailModel order, Models.Order orderdet, OrderProcessModel orderDecision)
        {
            // ProcessOrder sets the decision on orderdet in place and may write running totals
            // through this repository; the same instance is handed to
            // OrderDecisionBasedOnRelationship so both steps write through one repository.
            CustomerClientCreditInsuranceRepository CustRepository = new CustomerClientCreditInsuranceRepository();

            // Only orders without a positive Id take part in numbering; an order that already
            // carries a decision number keeps it but still advances the counter and becomes the
            // base for the next one. Example: the first new order, with a repository base ending
            // -0007 under today's prefix, gets -0008 and the next new order gets -0009.
            if (order.Id <= 0)
            {
                orderdet.JALRINEXDecisionNo = (orderdet.JALRINEXDecisionNo == null) ? GetJALRINEXDecisionNo(ordnum, orderDecision.JALRINEXDecisionNo, JALRINEXDecisionNo) : orderdet.JALRINEXDecisionNo;
                ordnum = ordnum + 1;
                JALRINEXDecisionNo = orderdet.JALRINEXDecisionNo;
            }

            // Customers not flagged RefactorCustomer skip every limit check and go out as PENDING.
            if (orderDecision.RefactorCustomer)
            {
                // lineType is the first character of LineType and creditCode its first three; a
                // null or empty LineType yields empty strings, which match none of the branches
                // below except the final not-Y/X/Z check.
                string lineType = orderDecision == null || orderDecision.LineType == null || orderDecision.LineType == "" ? "" : orderDecision.LineType.Substring(0, 1);
                string creditCode = orderDecision == null || orderDecision.LineType == null || orderDecision.LineType == "" ? "" : orderDecision.LineType.Substring(0, 3);
                // Running totals as if this order were accepted; the casts need ApprovedOrders,
                // OrderAmount, RefactorClientLimit and OutStandingAR to be non-null or they throw
                // InvalidOperationException. Example: limit 10000, approved 3000, order 2000 and
                // outstanding 1000 give ApprovedOrder 5000 and RemainingClientLimit 4000.
                decimal ApprovedOrder = (decimal)(orderDecision.ApprovedOrders + orderdet.OrderAmount);
                decimal RemainingClientLimit = (decimal)(orderDecision.RefactorClientLimit - ApprovedOrder - orderDecision.OutStandingAR);

                // Runs before the credit-code checks, so any reason code it sets can be
                // overwritten by them; for some cases, such as an X line with no relationship, it
                // sets none at all.
                OrderDecisionBasedOnRelationship(orderdet, orderDecision, CustRepository, lineType, ApprovedOrder, RemainingClientLimit);

                //decline, rejected, pending for custome Credit Code
                if (creditCode == "SUB" || creditCode == "REC" || orderDecision.RefactorCreditCode == "SUB" || orderDecision.RefactorCreditCode == "REC")
                {
                    SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.DoNotSendToIXRERIA),
                    Convert.ToInt32(GlobalEnums.ReasonCode.REJECTED));
                }
                else if (creditCode == "INE" || creditCode == "DEC" || creditCode == "PFC")
                {
                    // INE, DEC and PFC map to INELIGIBLE, DECLINED and PENDING_FOR_CREDIT; the
                    // totals are then recomputed without this order's amount and written,
                    // replacing any totals the relationship step stored with it. Example: approved
                    // 3000, limit 10000 and outstanding 1000 store 3000 and 6000.
                    SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), creditCode == "INE" ? Convert.ToInt32(GlobalEnums.ReasonCode.INELIGIBLE) : creditCode == "DEC" ? Convert.ToInt32(GlobalEnums.ReasonCode.DECLINED) : Convert.ToInt32(GlobalEnums.ReasonCode.PENDING_FOR_CREDIT));
                    ApprovedOrder = (decimal)(orderDecision.ApprovedOrders + Convert.ToDecimal(0));
                    RemainingClientLimit = (decimal)(orderDecision.RefactorClientLimit - ApprovedOrder - orderDecision.OutStandingAR);
                    CustRepository.Update(orderdet.ClientId, orderdet.CustomerId, ApprovedOrder, RemainingClientLimit);
                }
                else if (!(lineType == "Y" || lineType == "X" || lineType == "Z"))
                {
                    // Line types other than Y, X and Z end as PENDING; for Y, X and Z the outcome
                    // from the relationship step stands.
                    SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.PENDING));
                }
            }
            else
            {
                SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.PENDING));

            }

        }
        /// <summary>
        /// order decision based on the customer client relationship
        /// </summary>
        /// <param name="orderdet"></param>
        /// <param name="orderDecision"></param>
        /// <param name="CustRepository"></param>
        private void OrderDecisionBasedOnRelationship(Models.Order orderdet, OrderProcessModel orderDecision, CustomerClientCreditInsuranceRepository CustRepository, string lineType, decimal ApprovedOrder, decimal RemainingClientLimit)
        {
            // With an existing relationship the order passes only when order amount plus approved
            // orders plus outstanding AR is strictly below RefactorClientLimit; it is then marked
            // SUCCESSFUL and the totals precomputed by ProcessOrder are stored. Example: 2000 +
            // 3000 + 1000 = 6000 against a limit of 10000 passes, while a sum equal to the limit
            // does not.
            if (orderDecision.CustomerRelationship)
            {

                // Y and X lines also need a positive RefactorApprovedLimit; if it is zero or less,
                // no branch matches and no reason code is set here.
                if (lineType == "Y" && orderDecision.RefactorApprovedLimit > 0)
                {
                    // The sum is decimal?, so a null part makes it null, the comparison below is
                    // false and the order falls to PENDING.
                    decimal? ordAmtApprovordsOut = orderdet.OrderAmount + orderDecision.ApprovedOrders + orderDecision.OutStandingAR;

                    if (ordAmtApprovordsOut < orderDecision.RefactorClientLimit)
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.SUCCESSFUL));
                        CustRepository.Update(orderdet.ClientId, orderdet.CustomerId, ApprovedOrder, RemainingClientLimit);
                    }
                    else
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.PENDING));
                    }
                }
                else if (lineType == "X" && orderDecision.RefactorApprovedLimit > 0)
                {
                    decimal? ordAmtApprovordsOut = orderdet.OrderAmount + orderDecision.ApprovedOrders + orderDecision.OutStandingAR;

                    if (ordAmtApprovordsOut < orderDecision.RefactorClientLimit)
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.SUCCESSFUL));
                        CustRepository.Update(orderdet.ClientId, orderdet.CustomerId, ApprovedOrder, RemainingClientLimit);
                    }
                    else
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.PENDING));
                    }
                }
                else if (lineType == "Z")
                {
                    // Z lines need no approved limit, and a failing Z order is REJECTED instead of
                    // PENDING.
                    decimal? ordAmtApprovordsOut = orderdet.OrderAmount + orderDecision.ApprovedOrders + orderDecision.OutStandingAR;

                    if (ordAmtApprovordsOut < orderDecision.RefactorClientLimit)
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.SUCCESSFUL));
                        CustRepository.Update(orderdet.ClientId, orderdet.CustomerId, ApprovedOrder, RemainingClientLimit);
                    }
                    else
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.REJECTED));
                    }
                }
            }
            else
            {
                // Without a relationship one is created first, for every line type, before the
                // order is judged.
                CreateCustomerClientRelationship(orderdet, orderDecision, lineType);

                if (lineType == "Y")
                {
                    // The allocation is both the limit this order is checked against and the value
                    // CreditLineAllocation stores; .Value needs RefactorApprovedLimit to be
                    // non-null, and YLineCodeId is passed as the credit code that
                    // CreditLineAllocation may replace.
                    decimal creditLineAlloc = CreditLineAllocation(orderDecision.RefactorApprovedLimit.Value, orderdet.CustomerId, orderdet.ClientId, orderDecision.LineType, orderDecision.YLineCodeId);
                    // Strictly below: an approved limit of 9000 gives an allocation of 6000, so an
                    // order of 5000 succeeds while one of 6000 goes PENDING.
                    if (orderdet.OrderAmount < creditLineAlloc)
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.SUCCESSFUL));
                        CustRepository.Update(orderdet.ClientId, orderdet.CustomerId, ApprovedOrder, RemainingClientLimit);
                    }
                    else
                    {
                        SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.PENDING));
                    }
                }
                else if (lineType == "Z")
                {
                    // A new Z relationship carries a zero limit, so the order gets NO_CREDIT_LINE
                    // without any amount comparison.
                    SetOrderReasonCode(orderdet, Convert.ToInt32(GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA), Convert.ToInt32(GlobalEnums.ReasonCode.NO_CREDIT_LINE));
                }
            }
        }

        /// <summary>
        /// create customer client relationship
        /// </summary>
        /// <param name="orderdet"></param>
        /// <param name="orderDecision"></param>
        /// <param name="lineType"></param>
        private static void CreateCustomerClientRelationship(Models.Order orderdet, OrderProcessModel orderDecision, string lineType)
        {
            // Cap on the starting limit of a new Y-line relationship.
            int val = 100000;
            // The new relationship takes the client's master loan number.
            int loanNumber = new SubLoanSetupRepository().GetMasterLoanNoforClient(orderdet.ClientId);
            CustomerClientRelationshipRepository ClientRepository = new CustomerClientRelationshipRepository();

            CustomerClientRelationship obj = new CustomerClientRelationship();
            obj.ClientId = orderdet.ClientId;
            obj.CustomerId = orderdet.CustomerId;
            // Joins the four characters of ClientNo at positions 4 to 7 with CustomerNo, so
            // ClientNo must be at least eight characters long or Substring throws.
            obj.CustClientCode = orderDecision.ClientNo.Substring(4, 4) + "-" + orderDecision.CustomerNo;
            obj.CreatedOn = System.DateTimeOffset.Now;
            obj.CreatedBy = orderdet.CreatedBy;
            obj.LoanNo = loanNumber;
            obj.IsActive = true;

            obj.CustomerBillingInfoes.Add(GetBillingInfobyId(orderdet.CustomerId));
            // Z lines start with a zero limit and the fixed credit code 83.
            if (lineType == "Z")
            {
                obj.CustomerClientCreditInsurances.Add(new CustomerClientCreditInsurance
                {
                    RefactorClientLimit = 0,
                    CreditCodeId = 83,
                });
            }
            else if (lineType == "Y")
            {
                // Y lines take the approved limit capped at val; at or above the cap the limit is
                // 100000 and the credit code becomes 79 instead of YLineCodeId. Example: 40000
                // keeps 40000 with YLineCodeId, while 250000 becomes 100000 with 79.
                obj.CustomerClientCreditInsurances.Add(new CustomerClientCreditInsurance
                {
                    RefactorClientLimit = orderDecision.RefactorApprovedLimit < val ? orderDecision.RefactorApprovedLimit : val,
                    CreditCodeId = orderDecision.RefactorApprovedLimit < val ? orderDecision.YLineCodeId : 79,
                });
            }
            else
            {
                // Any other line type takes the approved limit uncapped, with YLineCodeId as the
                // code.
                obj.CustomerClientCreditInsurances.Add(new CustomerClientCreditInsurance
                {
                    RefactorClientLimit = orderDecision.RefactorApprovedLimit,
                    CreditCodeId = orderDecision.YLineCodeId,
                });
            }
            // The setup starts with TermsId 0, not the order's term.
            obj.CustomerSetups.Add(new CustomerSetup
            {
                TermsId = 0,
                CreatedBy = orderdet.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now
            });
            // One Save stores the relationship together with its billing info, credit insurance
            // and setup entries.
            ClientRepository.Save(obj);
        }


        /// <summary>
        /// get billing info based on customer id
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        private static CustomerBillingInfo GetBillingInfobyId(int customerId)
        {
            // Builds an unsaved billing entry from the customer's detail record, marked as the
            // master address; CreatedBy comes from that record, not from the order, and the entry
            // is stored only as part of the relationship.
            CustomerDetailRepository _CustomerDetailRepository = new CustomerDetailRepository();
            Models.CustomerDetail data = _CustomerDetailRepository.GetById(customerId);

            CustomerBillingInfo obj = new CustomerBillingInfo();
            obj.CustomerDBA = null;
            obj.IsMasterCustAddress = true;
            obj.Address1 = data.Address1;
            obj.Address2 = data.Address2;
            obj.SuiteNo = data.SuiteNo;
            obj.Country = data.Country;
            obj.City = data.City;
            obj.State = data.State;
            obj.Zip = data.Zip;
            obj.PostalCode = data.PostalCode;
            obj.Province = data.Province;
            obj.CreatedBy = data.CreatedBy;
            obj.CreatedOn = System.DateTimeOffset.Now;

            return obj;
        }
        /// <summary>
        ///  Set orderReasonCodes
        /// </summary>
        /// <param name="orderdet"></param>
        /// <param name="OrderSentToIXRERIA"></param>
        /// <param name="Reasoncode"></param>
        private static void SetOrderReasonCode(Models.Order orderdet, int OrderSentToIXRERIA, int Reasoncode)
        {
            // Every call overwrites the flag and reason and restamps DecisionDate, so the last
            // call for an order decides what is saved.
            orderdet.OrdSentToIXRERIA = OrderSentToIXRERIA;
            orderdet.ReasonCodeId = Reasoncode;
            orderdet.DecisionDate = System.DateTimeOffset.Now;
            // Only SUCCESSFUL fills ApprovedAmount with the full order amount and sets
            // OrderApprovedDate; other codes leave both fields as they were.
            if (Reasoncode == Convert.ToInt32(GlobalEnums.ReasonCode.SUCCESSFUL))
            {
                orderdet.ApprovedAmount = orderdet.OrderAmount;
                orderdet.OrderApprovedDate = System.DateTimeOffset.Now;
            }

        }
        /// <summary>
        /// generate JALRINEXDecisionNo
        /// </summary>
        /// <param name="ordnum"></param>
        /// <param name="orderDecisionJALRINEXNo"></param>
        /// <param name="JALRINEXDecisionNo"></param>
        /// <returns></returns>
        private string GetJALRINEXDecisionNo(int ordnum, string orderDecisionJALRINEXNo, string JALRINEXDecisionNo)
        {
            // Numbers take the form yy-MMdd-NNNN from the current local date, with at least four
            // counter digits.
            string strJALRINEXDecisionNo = "";
            // For the first order of a batch the base is the repository's last number; later
            // orders use the number produced just before them.
            if (ordnum == 1)
            {
                JALRINEXDecisionNo = orderDecisionJALRINEXNo;
            }

            // With no base the counter fills the suffix, so counter 1 gives -0001.
            if (JALRINEXDecisionNo == "")
            {
                strJALRINEXDecisionNo = System.DateTimeOffset.Now.ToString("yy-MMdd") + "-" + string.Format("{0:0000}", ordnum);
            }
            else if (JALRINEXDecisionNo.Substring(0, 7) == System.DateTimeOffset.Now.ToString("yy-MMdd"))
            {
                // Beyond 9999 the format widens past four digits; the counter is every character
                // from index 8.
                ordnum = Convert.ToInt32(JALRINEXDecisionNo.Substring(8)) + 1;
                // A base from today continues its own sequence, e.g. a base ending -0041 gives
                // -0042 whatever counter was passed in.
                strJALRINEXDecisionNo = System.DateTimeOffset.Now.ToString("yy-MMdd") + "-" + string.Format("{0:0000}", ordnum);
            }
            else
            {
                // A base from an earlier day restarts at the counter, so the first new order of a
                // day gets -0001.
                strJALRINEXDecisionNo = System.DateTimeOffset.Now.ToString("yy-MMdd") + "-" + string.Format("{0:0000}", ordnum);
            }
            return strJALRINEXDecisionNo;
        }

        /// <summary>
        /// calculation of % allocation
        /// </summary>
        /// <param name="RefactorApprovedLimit"></param>
        /// <param name="customerId"></param>
        /// <param name="clientId"></param>
        /// <param name="LineType"></param>
        /// <returns></returns>
        private decimal CreditLineAllocation(decimal RefactorApprovedLimit, int customerId, int clientId, string LineType, int? creditCodeId)
        {

            // Maps the approved limit to an allocation by band and stores it through the
            // repository for each matched band: 0–749 gives 0, 750–3499 half, 3500–5499 the full
            // limit, 5500–19999 two thirds rounded, and 20000 or more half clamped to
            // 15000–100000. A negative limit or one between bands, such as 749.5, matches none,
            // returns 0 and stores nothing.
            CustomerClientCreditInsuranceRepository CustRepository = new CustomerClientCreditInsuranceRepository();
            decimal AllocationAmount = 0;
            if (RefactorApprovedLimit >= 0 && RefactorApprovedLimit <= 749)
            {
                AllocationAmount = 0;
                CustRepository.CreditLineAllocation(clientId, customerId, creditCodeId, AllocationAmount);
            }
            else if (RefactorApprovedLimit >= 750 && RefactorApprovedLimit <= 3499)
            {
                AllocationAmount = (RefactorApprovedLimit / 2);
                CustRepository.CreditLineAllocation(clientId, customerId, creditCodeId, AllocationAmount);
            }
            else if (RefactorApprovedLimit >= 3500 && RefactorApprovedLimit <= 5499)
            {
                AllocationAmount = RefactorApprovedLimit;
                CustRepository.CreditLineAllocation(clientId, customerId, creditCodeId, AllocationAmount);
            }
            else if (RefactorApprovedLimit >= 5500 && RefactorApprovedLimit <= 19999)
            {
                // Math.Round on decimal rounds midpoints to even. Example: 5500 gives 3666.67,
                // rounded to 3667.
                AllocationAmount = Math.Round(((RefactorApprovedLimit * 2) / 3));
                CustRepository.CreditLineAllocation(clientId, customerId, creditCodeId, AllocationAmount);
            }
            else if (RefactorApprovedLimit >= 20000)
            {
                // Example: 30000 halves to 15000 and 50000 to 25000, while 300000 halves to 150000
                // and is capped at 100000.
                AllocationAmount = (RefactorApprovedLimit / 2);
                AllocationAmount = (AllocationAmount < 15000) ? 15000 : (AllocationAmount > 100000) ? 100000 : Math.Round(AllocationAmount);
                // At the floor the credit code becomes 62 and at the cap 79, including a limit of
                // exactly 30000 whose half equals the floor; otherwise the passed code is kept.
                creditCodeId = (AllocationAmount == 15000) ? 62 : (AllocationAmount == 100000) ? 79 : creditCodeId;
                CustRepository.CreditLineAllocation(clientId, customerId, creditCodeId, AllocationAmount);
            }

            return AllocationAmount;
        }
        #endregion

        /// <summary>
        /// Getting Customer Order for processing 
        /// </summary>
        /// <returns>Order for processing</returns>
        public CreditOrderModel GetCustomerOrder()
        {
            return Repository.GetCustomerOrder();
        }
        /// <summary>
        /// Delegates to the repository with no arguments.
        /// </summary>
        public void UpdateOrderSentToIXRERIAFlag()
        {
            Repository.UpdateOrderSentToIXRERIAFlag();
        }

    }
}
