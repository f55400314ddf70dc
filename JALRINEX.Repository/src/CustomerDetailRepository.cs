/*
 * Entity Framework repository for CustomerDetail rows. It saves a customer alone, or together with
 * a contact inside a serializable transaction scope, and it assigns customer numbers and
 * soft-deletes customers. It also answers phone checks, searches and lookup lists. Every member
 * works on the one context the constructor creates, and each write wraps that context in a
 * UnitOfWork. Reads use AsNoTracking and mostly keep only rows that are active, not IsDBA and have
 * a CustomerNo. The name lookups fall back to a broader search that also pulls in customers
 * referenced by matching rows through ReferenceId, and GetCustomerInformation joins an entity with
 * stored-procedure figures.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using IsolationLevel = System.Transactions.IsolationLevel;
using AutoMapper;

namespace JALRINEX.Repository
{
  
    /// <summary>
    /// Get, Create, Update and ExecuteStoredProcedure come from the EntityFrameworkRepository base;
    /// the members here add customer-specific queries and writes.
    /// </summary>
    public class CustomerDetailRepository : EntityFrameworkRepository<CustomerDetail, int>, ICustomerDetailRepository
    {
        /// <summary>
        /// The constructor sets this and the inherited DbContext to the same object; assigning a
        /// different context here later leaves DbContext on the old one, so base methods and these
        /// queries would then track separately.
        /// </summary>
        public DbContext Entities { get; set; }
        public ICustomerClientRelationshipRepository CustomerClientRelationshipRep { get; set; }
        /// <summary>
        /// Set from outside; the two-argument Save calls it, so it must be assigned before that
        /// call or a NullReferenceException follows.
        /// </summary>
        public ICustomerContactRepository CustomerContactRepository { get; set; }

        /// <summary>
        /// Sharing one JALRINEXEntities between Entities and DbContext lets the inherited Create
        /// and Update stage changes that the UnitOfWork SaveChanges calls here will commit.
        /// </summary>
        public CustomerDetailRepository() {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// A positive Id means an existing row to update, and zero or less means a new row to
        /// create. Id is read after SaveChanges, so a created customer returns the key that Entity
        /// Framework filled in from the database.
        /// </summary>
        public int Save(CustomerDetail customerDetail)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (customerDetail.Id > 0)
                {
                    Update(customerDetail, true);
                }
                else
                {
                    Create(customerDetail);
                }
                unitOfWork.SaveChanges();
                return customerDetail.Id;
            }
        }

        /// <summary>
        /// The customer is saved first because its returned Id is written into
        /// contactModel.CustomerId before the contact is saved, and both writes run inside one
        /// serializable TransactionScope.
        /// </summary>
        public int Save(CustomerDetail customerDetail, CustomerContact contactModel)
        {
            using (var unitOfWork = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                var id = Save(customerDetail);
                contactModel.CustomerId = id;
                CustomerContactRepository.Save(contactModel);

                unitOfWork.SaveChanges();
                return customerDetail.Id;
            }
        }

        /// <summary>
        /// Returns whether another customer already uses the phone. With id 0 (a new customer) the
        /// full Phone must match exactly. Otherwise the customer's own row is excluded and only the
        /// last 12 characters of each stored Phone are compared: a stored 15-character phone has
        /// its first 3 characters dropped.
        /// </summary>
        public bool GetCustomerByPhone(int id,string phone)
        {
            if (id == 0)
            {
                return Entities.Set<CustomerDetail>().AsNoTracking().Any(x => x.Phone.Equals(phone));
            }
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x=>x.Id != id).Any(x => x.Phone.Substring(x.Phone.Length-12).Equals(phone)); 
        }

        /// <summary>
        /// Delegates to the inherited Get with no filter, so inactive customers are included.
        /// </summary>
        public IEnumerable<CustomerDetail> GetCustomerList()
        {
            return Get();
        }

        /// <summary>
        /// Returns null when the customer is missing or inactive; because Id is filtered,
        /// SingleOrDefault sees at most one row.
        /// </summary>
        public string GetCustomerNumberforCustomer(int customerid)
        {
            return  Entities.Set<CustomerDetail>().AsNoTracking().Where(x => (x.IsActive == true && x.Id == customerid)).Select(y => y.CustomerNo).SingleOrDefault();
                
        }

        /// <summary>
        /// Despite the parameter name, customerId is matched against CustomerNo. The first active
        /// match is projected without Country, unlike GetCustomerByName, and the result is null
        /// when none matches.
        /// </summary>
        public CustomerDetailModel GetCustomerById(string customerId)
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.CustomerNo == customerId).Select(y =>
            new CustomerDetailModel
            {
                Id=y.Id,
                CustomerName=y.CustomerName,
                CustomerNo=y.CustomerNo,
                Phone=y.Phone,
                Address1=y.Address1,
                Address2=y.Address2,
                City=y.City,
                State=y.State,
                PostalCode=y.PostalCode


            }).FirstOrDefault();
            
        }

        /// <summary>
        /// Despite the parameter name, customerName is matched against Id. The result includes
        /// Country and is null for a missing or inactive customer.
        /// </summary>
        public CustomerDetailModel GetCustomerByName(int customerName)
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.Id == customerName).Select(y =>
         new CustomerDetailModel
         {
             Id = y.Id,
             CustomerName = y.CustomerName,
             CustomerNo = y.CustomerNo,
             Phone = y.Phone,
             Address1 = y.Address1,
             Address2 = y.Address2,
             City = y.City,
             State = y.State,
             PostalCode = y.PostalCode,
             Country=y.Country


         }).FirstOrDefault();
        }
                
        /// <summary>
        /// The predicate comes from ExpressionBuilder using the model and the listed property
        /// names. The returned query is deferred and untracked, so it runs only when enumerated,
        /// and its rows are not tracked by Entities.
        /// </summary>
        public IQueryable<CustomerDetail> SearchCustomer(CustomerDetail model)
        {
            //Get the search expression based on the input model
            Expression<Func<CustomerDetail, bool>> searchExpression = Common.ExpressionBuilder.BuildPredicate<CustomerDetail>(model, "CustomerName, Phone,Address1, Address2");
            return Entities.Set<CustomerDetail>().AsNoTracking().
                Where(searchExpression);
        }

        /// <summary>
        /// Update with true on the shared context is committed by the unit of work's SaveChanges;
        /// no other fields are touched.
        /// </summary>
        public void AssignCustomerNumber(CustomerDetail model)
        {

            using (var unitOfWork = new UnitOfWork(Entities))
            {
                Update(model, true);
                unitOfWork.SaveChanges();
            }

        }

        public void CreateCustomer(int CustomerId, string CustomerNo)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // This query is tracked, unlike the reads, so the loaded entity can be changed and
                // saved. The row must exist, since a null result makes the next assignment throw.
                var customerModel=Entities.Set<CustomerDetail>().Where(customer => customer.Id.Equals(CustomerId)).FirstOrDefault();
                customerModel.CustomerNo = CustomerNo;
                Update(customerModel, true);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// This is a soft delete: no row is removed. IsActive is cleared and the audit fields are
        /// stamped with DeletedBy and the server's current local time with offset. Ids that match
        /// no row are ignored, and all changes commit in one SaveChanges.
        /// </summary>
        public void deleteCustomerList(CustomerQueueDeleteModel CustomerIds)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var customer in Entities.Set<CustomerDetail>().Where(o => CustomerIds.CustomerIds.Contains(o.Id)))
                {
                    customer.IsActive = false;
                    customer.ModifiedBy = CustomerIds.DeletedBy;
                    customer.ModifiedOn = System.DateTimeOffset.Now;
                    Update(customer, true);
                }
                
                unitOfWork.SaveChanges();
            }
        }

        public int GetCustomerByCustomerNo(string customerNo, int ClientId)
        {
               // The join limits matches to customers related to ClientId. Neither the customer's
               // nor the relationship's IsActive is checked.
               var customerquery = from customer in Entities.Set<CustomerDetail>().AsNoTracking()
                              join relationship in Entities.Set<CustomerClientRelationship>().AsNoTracking()  on  customer.Id equals relationship.CustomerId
                              where customer.CustomerNo == customerNo && relationship.ClientId == ClientId
                              select customer;

            // Any and First are two separate database queries. The result is the first match's Id,
            // or 0 when the customer number is unknown for that client.
            if (customerquery.Any())
            {
                return customerquery.First().Id;
            }
            return 0;
        }

        public string GetLastCustomerNo()
        {
            // CustomerNo is ordered as text, so "9" sorts after "10" and would be returned as the
            // last number. Inactive rows are included.
            var customerquery = Entities.Set<CustomerDetail>().AsNoTracking().OrderByDescending(x => x.CustomerNo).Where(x => x.CustomerNo != null).FirstOrDefault(); ;
            
            if(customerquery!=null){
                return customerquery.CustomerNo;
            }
            // "0" is returned when no row has a CustomerNo yet.
            return "0";
        }

        /// <summary>
        /// The query is deferred and ordered by name; IsClient is carried through so callers can
        /// tell client customers apart.
        /// </summary>
        public IQueryable<CustomerLookup> GetCustomerLookup()
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true&& x.IsDBA==false && x.CustomerNo != null)
                .Select(y=>new CustomerLookup() {
                    name=y.CustomerName,
                    value=y.Id,
                    number=y.CustomerNo,
                    IsClient=y.IsClient
                }).OrderBy(x => x.name);
        }

        /// <summary>
        /// Both the customer and its relationship to clientId must be active, and the customer must
        /// also be unarchived and not IsDBA. Value is the Id as text.
        /// </summary>
        public IEnumerable<BaseLookup> GetCustomerforLookup(int clientId)
        {
            var query = from customer in Entities.Set<CustomerDetail>().AsNoTracking()
                        join customerClient in Entities.Set<CustomerClientRelationship>().AsNoTracking()
                        on customer.Id equals customerClient.CustomerId
                        where customerClient.ClientId == clientId && customer.IsActive == true && customer.IsArchive == false && customer.IsDBA == false && customerClient.IsActive == true
                        select new {customer,customerClient};
            return query.Select(y => new BaseLookup() {
                text = y.customer.CustomerName,
                value = y.customer.Id.ToString()
            }).OrderBy(x => x.text);
            
        }

        public IEnumerable<BaseLookup> GetCustomerforLookup()
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA==false && x.CustomerNo != null)
                .Select(y => new BaseLookup
                {
                  text=y.CustomerName,
                  value=y.Id.ToString()
                }).OrderBy(x => x.text);
                
        }

        /// <summary>
        /// This is an inner join with CustomerCreditInsurance rows that have Statements set, so a
        /// customer with several such rows appears once per row.
        /// </summary>
        public IEnumerable<BaseLookup> GetCustomerLookupforStatements()
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA==false)
                .Join(Entities.Set<CustomerCreditInsurance>().AsNoTracking().Where(x=>x.Statements==true), s => s.Id, cr => cr.CustomerId, (s, cr) => new BaseLookup
                {
                    text = s.CustomerName,
                    value=s.Id.ToString()
                }).OrderBy(x => x.text);
        }

        /// <summary>
        /// This works like the statements lookup but keys on Surcharge, with the same repetition
        /// per matching insurance row.
        /// </summary>
        public IEnumerable<BaseLookup> GetSurchargeCustomerforLookup()
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false)
                .Join(Entities.Set<CustomerCreditInsurance>().AsNoTracking().Where(x => x.Surcharge == true), s => s.Id, cr => cr.CustomerId, (s, cr) => new BaseLookup
                {
                    text = s.CustomerName,
                    value = s.Id.ToString()
                }).OrderBy(x => x.text);

            
        }

        /// <summary>
        /// Text is CustomerNo, so ordering is by string: "100" comes before "20".
        /// </summary>
        public IEnumerable<BaseLookupInt> GetCustomerNumberforLookup()
        {
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null)
               .Select(y => new BaseLookupInt
               {
                   text = y.CustomerNo,
                   value = y.Id
               }).OrderBy(x => x.text);
            
        }

        /// <summary>
        /// A prefix search on the trimmed name runs first. Only when it finds nothing does the
        /// broader search run.
        /// </summary>
        public IEnumerable<CustomerLookup> GetCustomerLookup(string name)
        {
            var Customers = Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null && (x.CustomerName.Trim().StartsWith(name.Trim()))).Select(y => new CustomerLookup()
            {
                name = y.CustomerName,
                value = y.Id,
                number = y.CustomerNo,
                IsClient = y.IsClient
            }).OrderBy(x => x.name).ToList();

            if (Customers != null && Customers.Count == 0)
            {
                // These are ReferenceId values of any row whose name contains the text, whatever
                // its IsActive or IsDBA. For example, a search for "Acme" with no prefix hit,
                // where a row named "Best Acme" has ReferenceId 7, lets customer 7 match even if
                // its own name lacks "Acme".
                var dbaCustomer = Entities.Set<CustomerDetail>().AsNoTracking()
                                .Where(y => y.CustomerName.Trim().Contains(name.Trim()) && y.ReferenceId != null)
                                .Select(z => z.ReferenceId.Value).ToArray();


                // The dbaCustomer array is sent to the database as an IN list alongside the
                // contains match on the name.
                Customers = Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null && (x.CustomerName.Trim().Contains(name.Trim()) || dbaCustomer.Contains(x.Id))).Select(y => new CustomerLookup()
                {
                    name = y.CustomerName,
                    value = y.Id,
                    number = y.CustomerNo,
                    IsClient = y.IsClient
                }).OrderBy(x => x.name).ToList();
            }

            return Customers;
        }
        public IQueryable<CustomerLookup> GetCustomerNoLookup(string number)
        {
            // The input is trimmed but the stored CustomerNo is not, and results are ordered by
            // name rather than by number.
            return Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null && (x.CustomerNo.StartsWith(number.Trim()))).Select(y => new CustomerLookup()
            {
                name = y.CustomerName,
                value = y.Id,
                number = y.CustomerNo,
                IsClient = y.IsClient
            }).OrderBy(x => x.name);
        }
        /// <summary>
        /// The first pass already uses Contains, so in the fallback only the ReferenceId list can
        /// add rows that the first pass did not return.
        /// </summary>
        public IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name)
        {
            var Customers = Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null && (x.CustomerName.Trim().Contains(name.Trim()))).Select(y => new CustomerLookup()
            {
                name = y.CustomerName,
                value = y.Id,
                number = y.CustomerNo,
                IsClient = y.IsClient
            }).OrderBy(x => x.name).ToList();

            if (Customers != null && Customers.Count == 0)
            {
                var dbaCustomer = Entities.Set<CustomerDetail>().AsNoTracking()
                                .Where(y => y.CustomerName.Trim().Contains(name.Trim()) && y.ReferenceId != null)
                                .Select(z => z.ReferenceId.Value).ToArray();


                Customers = Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsDBA == false && x.CustomerNo != null && (x.CustomerName.Trim().Contains(name.Trim()) || dbaCustomer.Contains(x.Id))).Select(y => new CustomerLookup()
                {
                    name = y.CustomerName,
                    value = y.Id,
                    number = y.CustomerNo,
                    IsClient = y.IsClient
                }).OrderBy(x => x.name).ToList();
            }

            return Customers;
        }

        /// <summary>
        /// Same object as CustomerClientRelationshipRep, under the name the interface gives it.
        /// </summary>
        public ICustomerClientRelationshipRepository customerClientRelationshipRep
        {
            get { return CustomerClientRelationshipRep; }
            set { CustomerClientRelationshipRep = value; }
        }

        /// <summary>
        /// Customer information for order submission: the customer's name, number and address,
        /// with the client-relationship figures of GetCustomerInfo shown as text; null for an
        /// unknown customer.
        /// </summary>
        public OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId)
        {
            var customer = Entities.Set<CustomerDetail>().AsNoTracking().FirstOrDefault(x => x.Id == CustomerId);
            if (customer == null)
            {
                return null;
            }
            // When the procedure returns no row, an empty model stands in. TotalOpenAR then shows
            // as "0.00" and both flags as "No". N2 formats with the current culture, so 1234.5
            // becomes "1,234.50" under en-US.
            var info = GetCustomerInfo(ClientId, CustomerId) ?? new CustomerInfoModel();
            return new OrderCustomerInformationModel
            {
                CustomerId = customer.Id,
                ClientNo = info.ClientNo,
                CustomerName = customer.CustomerName,
                CustomerNo = customer.CustomerNo,
                RefactorCustomerNo = info.RefactorCustomerNo,
                RefactorClientLimit = info.RefactorClientLimit,
                TotalOpenAR = (info.TotalOpenAR ?? 0).ToString("N2"),
                IsSurcharge = info.IsSurcharge ? "Yes" : "No",
                IsSurchargeAgreement = info.IsSurchargeAgreement ? "Yes" : "No",
                Address1 = customer.Address1,
                Address2 = customer.Address2,
                SuiteNo = customer.SuiteNo,
                Country = customer.Country,
                City = customer.City,
                State = customer.State,
                Province = customer.Province,
                Zip = customer.Zip,
                PostalCode = customer.PostalCode
            };
        }

        /// <summary>
        /// The customer's figures within one client, from the same procedure as
        /// CustomerClientListRepository.GetCustomerClientInfoforOrderSubmission; null when the
        /// procedure returns no row.
        /// </summary>
        public CustomerInfoModel GetCustomerInfo(int clientId, int customerId)
        {
            var param1 = new System.Data.SqlClient.SqlParameter("ClientId", clientId);
            var param2 = new System.Data.SqlClient.SqlParameter("CustomerId", customerId);
            // This takes clientId before customerId, the reverse of GetCustomerInformation's
            // parameters. The EXEC text lists @ClientId before @CustomerId to bind them to the
            // procedure's positions, and only the first returned row is kept.
            return ExecuteStoredProcedure<CustomerInfoModel>("EXEC JALRINEX_SP_GetCustomerClientDetails @ClientId, @CustomerId", param1, param2).FirstOrDefault();
        }
    }
}
