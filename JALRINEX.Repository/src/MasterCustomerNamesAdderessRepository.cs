/*
 * Saves customer name and address records and reads one back for editing. Save creates or updates
 * a CustomerDetail by Id. SaveCustomerAndRefactorCustomerNo runs inside a serializable
 * TransactionScopeUnitOfWork. It first hands the refactored-number change to
 * MasterCustomerCreditInfoRepository, which must be set beforehand, then copies the model onto the
 * stored or a new CustomerDetail and saves it. GetCustomerNameAddressList pairs a customer with
 * its credit row so the refactored number appears on the edit model.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class MasterCustomerNamesAdderessRepository : EntityFrameworkRepository<CustomerDetail, int>, IMasterCustomerNamesAdderessRepository
    {
        public DbContext Entities { get; set; }
        public ICustomerCreditInsuranceRepository CustomerCreditRepository { get; set; }
        public IRefactoredCustomerNoHistoryRepository RefacCustomerNoHistoryRepository { get; set; }
        /// <summary>
        /// Must be assigned before SaveCustomerAndRefactorCustomerNo is called; the constructor
        /// leaves it null.
        /// </summary>
        public IMasterCustomerCreditInfoRepository MasterCustomerCreditInfoRepository { get; set; }
        public ICustomerDetailRepository CustomerDetailRepository { get; set; }
        public MasterCustomerNamesAdderessRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        public int Save(CustomerDetail cust)
        {

            try
            {
                var CustomerId = cust.Id;

                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // A positive Id updates and anything else creates; SQL errors and other
                    // exceptions both return -1.
                    if (cust.Id > 0)
                    {
                        base.Update(cust, true);
                    }
                    else
                    {
                        base.Create(cust);
                    }
                    unitOfWork.SaveChanges();
                }
                return cust.Id;
            }
            catch (SqlException sqlEx)
            {
                return -1;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        public int SaveCustomerAndRefactorCustomerNo(MasterCustomerNameAddressModel cust, string refactorCustomerNo, string oldRefactorcustomerNo)
        {
            try
            {

                var result = 0;
                using (TransactionScopeUnitOfWork unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
                {
                    using (IUnitOfWork unitOfWork1 = new UnitOfWork(Entities, true))
                    {
                        // Its return value is not checked, so a -1 from the refactored-number save
                        // does not stop the customer details below from being saved.
                        MasterCustomerCreditInfoRepository.Save(cust, refactorCustomerNo, oldRefactorcustomerNo);

                        CustomerDetail dbData = new CustomerDetail();
                        dbData = (from x in Entities.Set<CustomerDetail>()
                                  where x.Id == cust.Id
                                  select x).FirstOrDefault();
                        // A new CustomerDetail keeps the default Id of 0, so Save takes the create
                        // path.
                        if (dbData == null)
                        {
                            dbData = new CustomerDetail();
                        }
                        // Every listed field is copied from the model, so null or empty model
                        // values overwrite stored ones.
                        dbData.ReferenceId = cust.ReferenceId;
                        dbData.CustomerName = cust.CustomerName;
                        dbData.CustomerType = cust.CustomerType;
                        dbData.Address1 = cust.Address1;
                        dbData.Address2 = cust.Address2;
                        dbData.SuiteNo = cust.SuiteNo;
                        dbData.City = cust.City;
                        dbData.Country = cust.Country;
                        dbData.CountryCode = cust.CountryCode;
                        dbData.Province = cust.Province;
                        dbData.State = cust.State;
                        dbData.Zip = cust.Zip;
                        dbData.PostalCode = cust.PostalCode;
                        dbData.Phone = cust.Phone;
                        dbData.IsClient = cust.IsClient;
                        dbData.IsDBA = cust.IsDBA;
                        dbData.IsActive = cust.IsActive;
                        dbData.CreatedBy = cust.CreatedBy;
                        // CreatedBy and CreatedOn are replaced on each save with the caller and
                        // the current time.
                        dbData.CreatedOn = DateTimeOffset.Now;
                        dbData.YearEstablished = cust.YearEstablished == null ? cust.YearEstablished : cust.YearEstablished;
                        dbData.WebSite = cust.Website;
                        result = Save(dbData);
                        // Returning here leaves the scope before its SaveChanges runs.
                        if (result == -1)
                        {
                            return result;
                        }
                    }
                    unitOfWork.SaveChanges();
                }
                // On success this is the customer Id returned by Save, which for a new customer is
                // the Id after SaveChanges.
                return result;
            }
            catch (SqlException sqlEx)
            {
                return -1;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// The customer's name and address record for editing, with its refactored customer number
        /// (also kept as the old number so a change can be recorded on save); empty for an
        /// unknown id.
        /// </summary>
        public System.Collections.Generic.IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId)
        {
            // The left join through DefaultIfEmpty keeps a customer with no credit row; that
            // customer's RefactoredCustomerNo and OldRefactoredCustomerNo then come back null.
            // Take(1) keeps only one row when the customer has several credit rows.
            return (from customer in Entities.Set<CustomerDetail>()
                    join credit in Entities.Set<CustomerCreditInsurance>() on customer.Id equals credit.CustomerId into credits
                    from credit in credits.DefaultIfEmpty()
                    where customer.Id == CustomerId
                    select new MasterCustomerNameAddressModel
                    {
                        // A null IsClient becomes false in the model; the other fields are copied
                        // as stored.
                        Id = customer.Id,
                        ReferenceId = customer.ReferenceId,
                        CustomerType = customer.CustomerType,
                        RefactoredCustomerNo = credit.RefactoredCustomerNo,
                        OldRefactoredCustomerNo = credit.RefactoredCustomerNo,
                        CustomerName = customer.CustomerName,
                        Address1 = customer.Address1,
                        Address2 = customer.Address2,
                        SuiteNo = customer.SuiteNo,
                        Country = customer.Country,
                        CountryCode = customer.CountryCode,
                        Province = customer.Province,
                        City = customer.City,
                        State = customer.State,
                        Zip = customer.Zip,
                        PostalCode = customer.PostalCode,
                        Phone = customer.Phone,
                        IsClient = customer.IsClient ?? false,
                        IsDBA = customer.IsDBA,
                        IsActive = customer.IsActive,
                        CreatedBy = customer.CreatedBy,
                        CreatedOn = customer.CreatedOn,
                        Website = customer.WebSite,
                        YearEstablished = customer.YearEstablished
                    }).Take(1).ToList();
        }
    }
}
