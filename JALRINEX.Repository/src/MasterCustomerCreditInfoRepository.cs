/*
 * Writes customer credit-insurance rows and the history that goes with them, and reads a
 * customer's line-type history. The plain Save creates or updates a CustomerCreditInsurance by Id
 * and is reused by SaveAndAddLinetypeHistory. That method places a mapped credit row and an
 * optional CustLineTypeHistory entry inside one serializable TransactionScopeUnitOfWork. The
 * second Save overload moves a refactored customer number onto the right credit row and logs the
 * old and new numbers as a RefactoredCustomerNoHistory. CustomerLineTypeHistoryRepository must be
 * set before SaveAndAddLinetypeHistory records a line-type change, and all write methods turn
 * exceptions into -1.
 */
using AutoMapper;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class MasterCustomerCreditInfoRepository : EntityFrameworkRepository<CustomerCreditInsurance, int>, IMasterCustomerCreditInfoRepository
    {
        public DbContext Entities { get; set; }
        /// <summary>
        /// Used by SaveAndAddLinetypeHistory; nothing in this class assigns it.
        /// </summary>
        public ICustomerLineTypeHistoryRepository CustomerLineTypeHistoryRepository { set; get; }
        public IRefactoredCustomerNoHistoryRepository RefacCustomerNoHistoryRepository { set; get; }
        public MasterCustomerCreditInfoRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }


        /// <summary>
        /// Save
        /// </summary>
        /// <param name="cr"></param>
        /// <param name="keepcontext"></param>
        /// <returns></returns>
        public int Save(CustomerCreditInsurance cr, bool keepcontext)
        {
            try
            {
                // keepcontext is handed to the UnitOfWork; SaveAndAddLinetypeHistory passes true
                // because it already holds its own unit of work over the same Entities.
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, keepcontext))
                {
                    // A positive Id updates the existing row and anything else creates one. The Id
                    // returned afterwards is the entity's value after SaveChanges, or -1 on an
                    // exception.
                    if (cr.Id > 0)
                    {
                        base.Update(cr, true);
                    }
                    else
                    {
                        base.Create(cr);
                    }
                    unitOfWork.SaveChanges();
                }
                return cr.Id;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        /// <summary>
        /// Save
        /// </summary>
        /// <param name="cust"></param>
        /// <param name="refactorCustomerNo"></param>
        /// <param name="oldRefactorcustomerNo"></param>
        /// <returns></returns>
        public int Save(MasterCustomerNameAddressModel cust,string refactorCustomerNo, string oldRefactorcustomerNo)
        {
            try
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // When the number is unchanged nothing is written, not even history, and
                    // cust.Id is still returned.
                    if (oldRefactorcustomerNo != refactorCustomerNo)
                    {
                        if (cust.IsDBA == false)
                        {
                            // A customer that is not a DBA and has no ReferenceId keeps the number
                            // on its own credit row. That row is not created here: if cust.Id has
                            // none, the null result throws on assignment and the method returns
                            // -1.
                            if (cust.ReferenceId == 0 || cust.ReferenceId == null)
                            {
                                if (!string.IsNullOrEmpty(refactorCustomerNo))
                                {
                                    var customerCredit = (from c in Entities.Set<CustomerCreditInsurance>()
                                                          where c.CustomerId == cust.Id
                                                          select c).FirstOrDefault();
                                    customerCredit.RefactoredCustomerNo = refactorCustomerNo;
                                    customerCredit.CustomerId = cust.Id;
                                    customerCredit.CreatedBy = cust.CreatedBy;
                                    customerCredit.CreatedOn = DateTimeOffset.Now;
                                    unitOfWork.SaveChanges();
                                }

                            }
                        }
                        // A DBA with a ReferenceId stores the number on the referenced customer's
                        // credit row rather than its own, and creates that row when it does not
                        // exist yet.
                        if (cust.IsDBA == true)
                        {
                            if (cust.ReferenceId != 0 && cust.ReferenceId != null)
                            {
                                if (!string.IsNullOrEmpty(refactorCustomerNo))
                                {
                                    var customerCredit = (from c in Entities.Set<CustomerCreditInsurance>()
                                                          where c.CustomerId == cust.ReferenceId
                                                          select c).FirstOrDefault();
                                    // A new object here is added to the set, so SaveChanges
                                    // inserts it.
                                    if (customerCredit == null)
                                    {
                                        customerCredit = new CustomerCreditInsurance();
                                        Entities.Set<CustomerCreditInsurance>().Add(customerCredit);
                                    }
                                    customerCredit.RefactoredCustomerNo = refactorCustomerNo;
                                    // ReferenceId was checked non-null above, so the fallback to 0
                                    // is not reached in this branch.
                                    customerCredit.CustomerId = cust.ReferenceId ?? 0;
                                    customerCredit.CreatedBy = cust.CreatedBy;
                                    customerCredit.CreatedOn = DateTimeOffset.Now;
                                    unitOfWork.SaveChanges();
                                }
                            }
                        }

                        // History is recorded whenever the two numbers differ, even if neither
                        // branch above wrote anything. A DBA with no ReferenceId changing from A1
                        // to B2 still logs A1 to B2 while no credit row changes.
                        JALRINEX.Models.RefactoredCustomerNoHistory refacCustNo = new RefactoredCustomerNoHistory();

                        refacCustNo.OldRefactoredCustomerNo = oldRefactorcustomerNo;
                        refacCustNo.NewRefactoredCustomerNo = refactorCustomerNo;
                        refacCustNo.CreatedBy = cust.CreatedBy;
                        refacCustNo.CreatedOn = DateTimeOffset.Now;
                        RefactoredCustomerNoHistoryRepository refactoredCustomerNoHistoryRepository = new RefactoredCustomerNoHistoryRepository();
                        refactoredCustomerNoHistoryRepository.Save(refacCustNo);
                    }
                }
                // The result is the customer's Id, not the credit row's.
                return cust.Id;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// SaveAndAddLinetypeHistory
        /// </summary>
        /// <param name="cr"></param>
        /// <param name="oldLineTypeId"></param>
        /// <param name="newLinetypeName"></param>
        /// <returns></returns>
        public int SaveAndAddLinetypeHistory(MasterCustomerCreditInformationModel cr, int? oldLineTypeId, string newLinetypeName)
        {
            try
            {
                int result = 0;
                // The history save and the credit save below both run inside this serializable
                // scope.
                using (TransactionScopeUnitOfWork unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
                {
                    // A local AutoMapper configuration is built on every call, so no maps set
                    // elsewhere are replaced.
                    var mapper = new MapperConfiguration(x =>
                    {
                        x.CreateMap<MasterCustomerCreditInformationModel, CustomerCreditInsurance>()
                            .ForMember(y => y.ModifiedOn, y =>
                            {
                                // UseValue takes DateTimeOffset.Now once, when the configuration
                                // is built; since that happens per call, ModifiedOn gets this
                                // call's time.
                                y.UseValue(DateTimeOffset.Now);
                            });
                    }).CreateMapper();

                    var dbCustomerCredit = new CustomerCreditInsurance();
                    dbCustomerCredit = (from x in Entities.Set<CustomerCreditInsurance>()
                                        where x.Id == cr.Id
                                        select x).FirstOrDefault();

                    // With no row for cr.Id, the model is mapped onto a fresh entity and Save
                    // chooses create or update from the mapped Id. Otherwise the mapping
                    // overwrites the tracked row's fields.
                    if (dbCustomerCredit == null)
                    {
                        dbCustomerCredit = mapper.Map<MasterCustomerCreditInformationModel, CustomerCreditInsurance>(cr,
                            new CustomerCreditInsurance());
                    } else
                    {
                        dbCustomerCredit = mapper.Map<MasterCustomerCreditInformationModel, CustomerCreditInsurance>(cr,
                            dbCustomerCredit);
                    }
                    // CreatedOn is reset to now on every save, after mapping, so any value from
                    // the model is replaced.
                    dbCustomerCredit.CreatedOn = DateTimeOffset.Now;

                    using (IUnitOfWork unitOfWork1 = new UnitOfWork(Entities, true))
                    {
                        // A history entry is written only for a non-null, non-zero LineType that
                        // differs from oldLineTypeId. Old 3 and new 5 logs newLinetypeName, old 5
                        // and new 5 logs nothing, and a null old with new 5 logs because null
                        // differs from 5.
                        if (cr.LineType != null && cr.LineType != 0)
                        {
                            if (oldLineTypeId != cr.LineType)
                            {
                                CustLineTypeHistory custLineHistory = new CustLineTypeHistory
                                {
                                    CustomerId = cr.CustomerId,
                                    LineType = newLinetypeName,
                                    LineTypeDate = DateTimeOffset.Now,
                                    IsActive = true,
                                    CreatedBy = cr.CreatedBy,
                                    CreatedOn = DateTimeOffset.Now
                                };
                                result = CustomerLineTypeHistoryRepository.Save(custLineHistory, true);
                            }
                        }
                        // The nested Save passes keepcontext true so it works inside unitOfWork1
                        // on the same Entities.
                        result = Save(dbCustomerCredit , true);
                        unitOfWork1.SaveChanges();
                        result = dbCustomerCredit.Id;
                    }
                    // The outer scope's SaveChanges comes last, after the inner unit of work has
                    // saved and been disposed.
                    unitOfWork.SaveChanges();
                }
                return result;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        public IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int customerId)

        {
            // Returns an unexecuted query of the customer's active history rows, newest CreatedOn
            // first, carrying only LineType and CreatedOn.
            return (from s in Entities.Set<CustLineTypeHistory>()
                    where s.IsActive == true && s.CustomerId == customerId
                    orderby s.CreatedOn descending
                    select new CustomerLineTypeHistoryModel()
                    {
                        LineType = s.LineType,
                        CreatedOn = s.CreatedOn
                    });


        }
    }
}
