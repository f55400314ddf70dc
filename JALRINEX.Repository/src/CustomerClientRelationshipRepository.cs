/*
 * Stores customer-client relationship rows through an Entity Framework context and reads customer,
 * credit insurance and billing data into view models for the customer-client screens. The
 * constructor creates one JALRINEXEntities context and hands it both to Entities and to the base
 * repository's DbContext. That way the base Create/Update calls and the direct Set<T>() queries
 * here work on the same tracked context. Writes go through a UnitOfWork built on that context and
 * are committed with SaveChanges. Most lookups return deferred queries that run only when the
 * caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data;
using System.Data.Entity.SqlServer;
using System.Data.Entity.Infrastructure;

namespace JALRINEX.Repository
{
    public class CustomerClientRelationshipRepository : EntityFrameworkRepository<CustomerClientRelationship, int>, ICustomerClientRelationshipRepository
    {
        #region Constructor

        /// <summary>
        /// The constructor is the only place that assigns the base DbContext in this class.
        /// Replacing Entities afterwards would leave base Create/Update on the old context while
        /// the queries here use the new one.
        /// </summary>
        public DbContext Entities { get; set; }

        public CustomerClientRelationshipRepository()
            : base()
        {
            // Entities must be created before it is assigned to DbContext so that both references
            // point to one instance.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        /// <summary>
        /// Inserts or updates depending on the key, commits, and returns the row's Id. A positive
        /// Id is treated as an existing row. Zero or a negative Id creates a new row, and the
        /// returned Id is whatever the context has written back after the insert.
        /// </summary>
        public int Save(CustomerClientRelationship customerClientRelationship)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                if (customerClientRelationship.Id > 0)
                {
                    base.Update(customerClientRelationship, true);
                }
                else
                {
                    base.Create(customerClientRelationship);
                }

                // If SaveChanges throws, the exception leaves the method and no Id is returned.
                uow.SaveChanges();

                return customerClientRelationship.Id;
            }
        }

        /// <summary>
        /// Matches active customers whose phone contains the given phone, or whose city, state or
        /// zip contains searchTerm. For example, phone "555" matches "(555) 123-4567". Both sides
        /// are lowercased and trimmed, so the match ignores case and outer spaces.
        /// </summary>
        public IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string phone, string searchTerm)
        {
            // IsActive limits every match, whether on phone, city, state or zip.
            var result = Entities.Set<CustomerDetail>()
                 .Where(x => x.IsActive == true
                                && (x.Phone.ToLower().Trim().Contains(phone.ToLower().Trim())
                             || x.City.ToLower().Trim().Contains(searchTerm.ToLower().Trim())
                             || x.State.ToLower().Trim().Contains(searchTerm.ToLower().Trim())
                             || x.Zip.ToLower().Trim().Contains(searchTerm.ToLower().Trim())))
                 .Select(customerDet => new MasterCustomerLiteModel()
                 {
                     Id = customerDet.Id,
                     MasterCustomerName = customerDet.CustomerName,
                     Phone = customerDet.Phone,
                     City = customerDet.City,
                     State = customerDet.State,
                     Country = customerDet.Country,
                     Zip = customerDet.Zip
                 });
            // The query is returned unexecuted and runs against Entities when the caller
            // enumerates it.
            return result;
        }


        /// <summary>
        /// Builds the customer's combined credit, surcharge and billing view from five separate
        /// queries. Each query filters on the id and IsActive. For an unknown or inactive customer,
        /// every sub-model falls back to an empty instance below.
        /// </summary>
        public CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId)
        {
            // Inner-joins the customer to its credit insurance row, then to an active CreditCode
            // whose Id equals LineType. A customer with no insurance row, or whose LineType has no
            // active code, gets null here. With several insurance rows, FirstOrDefault takes one
            // without any ordering.
            var BillCredEntity = (from customer in Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true)
                                  join CreditInsurance in Entities.Set<CustomerCreditInsurance>() on customer.Id equals CreditInsurance.CustomerId
                                  select new { customer, CreditInsurance })
                                              .Join(Entities.Set<CreditCode>().Where(x => x.IsActive == true),
                                               h => h.CreditInsurance.LineType,
                                               creditcode => creditcode.Id,
                                               (h, creditcode) => new CustomerClientCreditInsuranceModel()
                                               {

                                                   Refactored = h.CreditInsurance.Refactored == true ? "Yes" : "No",
                                                   RefactoredCustomerNo = h.CreditInsurance.RefactoredCustomerNo,
                                                   ApprovedLimit = h.CreditInsurance.ApprovedLimit,
                                                   RefactoredCreditCode = h.CreditInsurance.LineType ?? 0,
                                               })
                                                  .FirstOrDefault();

            // Uses the same joins as the query above, so both come back null together.
            // ExpirationDate is formatted in SQL as day/month/year without leading zeros. For
            // example, day 7 of month 3 gives "7/3/" followed by the year name. StringConvert pads
            // the month with leading spaces, and TrimStart removes them.
            var RefactoredCreditEntity = (from customer in Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true)
                                          join CreditInsurance in Entities.Set<CustomerCreditInsurance>() on customer.Id equals CreditInsurance.CustomerId
                                          select new { customer, CreditInsurance })
                                              .Join(Entities.Set<CreditCode>().Where(x => x.IsActive == true),
                                               h => h.CreditInsurance.LineType,
                                               creditcode => creditcode.Id,
                                               (h, creditcode) => new InternalCreditInsuranceModel()
                                               {
                                                   CreditInsured = h.CreditInsurance.CreditInsured == true ? "Yes" : "No",
                                                   CreditInsuranceLimit = h.CreditInsurance.CreditInsuranceLimit,
                                                   InternalCreditLimit = h.CreditInsurance.InternalCreditLimit,
                                                   CreditRating= h.CreditInsurance.CreditRating,
                                                   Notes = h.CreditInsurance.Notes,
                                                   ExpirationDate = SqlFunctions.DateName("day", h.CreditInsurance.ExpirationDate).Trim() + "/" +
                                                   SqlFunctions.StringConvert((double)h.CreditInsurance.ExpirationDate.Value.Month).TrimStart(new char[] { }) + "/" +
                                                   SqlFunctions.DateName("year", h.CreditInsurance.ExpirationDate)
                                               })
                                                  .FirstOrDefault();


            // Needs only the insurance row and no active credit code, so it can find a surcharge
            // flag when the two queries above return null.
            var SurchargeEntity = (from customer in Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true)
                                   join CreditInsurance in Entities.Set<CustomerCreditInsurance>() on customer.Id equals CreditInsurance.CustomerId
                                   select new CustomerClientSurchargeModel()
                                   {

                                       Surcharge = CreditInsurance.Surcharge == true ? "Yes" : "No"
                                   })
                                   .FirstOrDefault();



            // Reads the billing address from the customer master record. AddressType = true
            // corresponds to IsMasterCustAddress in GetCustClientDetail's billing mapping.
            var BillingInfoEntity = Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true).Select(Cust => new CustomerBillingInfoModel()
            {
                AddressType = true,
                Address1 = Cust.Address1,
                Address2 = Cust.Address2,
                SuiteNo = Cust.SuiteNo,
                Country = Cust.Country,
                City = Cust.City,
                State = Cust.State,
                Province = Cust.Province,
                Zip = Cust.Zip,
                PostalCode = Cust.PostalCode,
            })
                                   .FirstOrDefault();

            // CustomerNo and CustomerType each cost another round trip. They take default values
            // when no active customer matches.
            var getCustomerCode = Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true).Select(cust => cust.CustomerNo).FirstOrDefault();

            var getCustomerType = Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true).Select(cust => cust.CustomerType).FirstOrDefault();

            var CustomerClientRelationshipModelEntity = new CustomerClientRelationshipModel();

            // Placeholders keep the sub-models non-null for callers even when the queries found
            // nothing.
            CustomerClientRelationshipModelEntity.RefactoredCreditInsurance = BillCredEntity != null ? BillCredEntity : new CustomerClientCreditInsuranceModel();

            CustomerClientRelationshipModelEntity.CustomerBillingInfo = BillingInfoEntity != null ? BillingInfoEntity : new CustomerBillingInfoModel();

            CustomerClientRelationshipModelEntity.CustomerCode = getCustomerCode;

            CustomerClientRelationshipModelEntity.InternalCreditInsuranceModel = RefactoredCreditEntity != null ? RefactoredCreditEntity : new InternalCreditInsuranceModel();

            // RefactoredCreditInsurance is always set by this point. So a found surcharge is
            // attached even when it lands on the empty placeholder from the null-credit case.
            if (SurchargeEntity != null && CustomerClientRelationshipModelEntity.RefactoredCreditInsurance != null)
            {
                CustomerClientRelationshipModelEntity.RefactoredCreditInsurance.Surcharge = SurchargeEntity;
            }

            CustomerClientRelationshipModelEntity.CustomerType = getCustomerType;

            return CustomerClientRelationshipModelEntity;

        }

        /// <summary>
        /// Counts only active relationships, so an inactive row for the same pair reports false.
        /// </summary>
        public Boolean CheckCustomerClientRelationshipExists(int ClientId, int CustomerId)
        {
            bool Exists = false;

            if (Entities.Set<CustomerClientRelationship>().Any(x => x.CustomerId == CustomerId && x.ClientId == ClientId && x.IsActive == true))
            {
                Exists = true;
            }

            return Exists;

        }

        /// <summary>
        /// Sets the relationship's combined code and loan number. The code is built from four
        /// characters of the client number plus the customer number.
        /// </summary>
        public void UpdateCustomerClientRelationship(int CustomerId, string CustomerNo, int clientId, int subLoanId)
        {
            // Read before the unit of work opens. It comes back null when the client has no
            // MasterClientSetup row.
            var ClientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).Select(cust => cust.ClientNo).FirstOrDefault();

            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                // There is no IsActive filter, so an inactive relationship for the pair is updated
                // too. The row must exist, and ClientNo must have at least eight characters,
                // because both are used below without checks.
                CustomerClientRelationship CustomerClientRelationshipEntity = Entities.Set<CustomerClientRelationship>().Where(x => x.CustomerId == CustomerId && x.ClientId == clientId).Select(customer => customer).FirstOrDefault();
                // Substring(4, 4) takes characters 4 to 7. For example, ClientNo "ABCD1234XYZ"
                // with CustomerNo "00017" gives "1234 -00017", with a space before the dash and
                // none after.
                CustomerClientRelationshipEntity.CustClientCode = ClientNo.Substring(4, 4) + " -" + CustomerNo;
                CustomerClientRelationshipEntity.LoanNo = subLoanId;
                base.Update(CustomerClientRelationshipEntity, true);

                uow.SaveChanges();
            } 
        }

        /// <summary>
        /// Returns active customers that have an active relationship to the client as text/value
        /// pairs. The final OrderBy on the trimmed name decides the order and overrides the earlier
        /// OrderBy. The query stays deferred.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId)
        {
            var result = (from custclnt in Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true)
                          join cust in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true)
                          on custclnt.CustomerId equals cust.Id
                          select new { custclnt, cust })
                             .OrderBy(x => x.cust.CustomerName)
                             .Where(x => x.custclnt.ClientId == ClientId)
                             .Select(x => new BaseLookupInt
                             {
                                 text = x.cust.CustomerName.Trim(),
                                 value = x.cust.Id,
                             }).OrderBy(x => x.text);
            return result;
        }

        public ClientMaintenanceClientLookupModel GetCustomerByClient(int clientId)
        {
            {
                int customerWorkflowRuleId = Convert.ToInt32(JALRINEX.Models.GlobalEnums.WorkFlow.Customer);
                // Has the same joins and filters as GetCustomerLookupforClient, but the value is
                // the customer Id as a string. StringConvert pads it, and Trim strips the padding,
                // so Id 42 becomes "42". ToList runs the query at once.
                var result1 = (from custclnt in Entities.Set<CustomerClientRelationship>().Where(x => x.IsActive == true)
                               join cust in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true)
                               on custclnt.CustomerId equals cust.Id
                               select new { custclnt, cust })
                                  .OrderBy(x => x.cust.CustomerName)
                                  .Where(x => x.custclnt.ClientId == clientId)
                                  .Select(x => new BaseLookup
                                  {
                                      text = x.cust.CustomerName.Trim(),
                                      value = SqlFunctions.StringConvert((decimal?)x.cust.Id).Trim()

                                  }).OrderBy(x => x.text).ToList();

                var ClientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == clientId).Select(x => x.ClientNo).FirstOrDefault();

                // Returns the first eight characters of ClientNo, or "" when it is null or empty.
                // A non-empty ClientNo must therefore be at least eight characters long.
                return new ClientMaintenanceClientLookupModel() { LookupList = result1, ClientNo = !string.IsNullOrEmpty(ClientNo) ? ClientNo.Substring(0, 8) : "" };
            }
        }

        /// <summary>
        /// Returns true when any contact row, active or not, has exactly this phone. Unlike the
        /// filtered list, it does no lowercasing or trimming in code, so matching follows the
        /// database's string comparison.
        /// </summary>
        public Boolean GetCustomerByPhone(string phone)
        {
            var result = Entities.Set<CustomerContact>().Any(x => x.Phone.Equals(phone));
            return result;
        }

        /// <summary>
        /// One customer-client relationship by its id: the relationship's own fields, the
        /// customer's number and type, and its billing address when one is stored; null for an
        /// unknown id.
        /// </summary>
        public CustomerClientRelationshipModel GetCustClientDetail(int id)
        {
            // The inner join drops relationships whose CustomerId is null or has no customer row,
            // which then return null. Neither table is filtered on IsActive. The int? cast lets
            // the nullable CustomerId be compared with the customer key.
            var relationship = (from rel in Entities.Set<CustomerClientRelationship>()
                                join customer in Entities.Set<CustomerDetail>() on rel.CustomerId equals (int?)customer.Id
                                where rel.Id == id
                                select new { rel.Id, rel.ClientId, rel.CustClientCode, rel.LoanNo, rel.CustomerId, customer.CustomerNo, customer.CustomerType }).FirstOrDefault();
            if (relationship == null)
            {
                return null;
            }

            // A null ClientId or LoanNo becomes 0. A null CustomerId becomes an empty string
            // through Nullable.ToString.
            var model = new CustomerClientRelationshipModel
            {
                Id = relationship.Id,
                ClientId = relationship.ClientId ?? 0,
                ClientCode = relationship.CustClientCode,
                LoanNo = relationship.LoanNo ?? 0,
                CustomerId = relationship.CustomerId.ToString(),
                CustomerCode = relationship.CustomerNo,
                CustomerType = relationship.CustomerType
            };
            // Billing rows are keyed by the relationship id, not the customer id. When several
            // exist, FirstOrDefault takes one without ordering.
            var billing = Entities.Set<CustomerBillingInfo>().Where(x => x.CustomerClientId == id).Select(x => new CustomerBillingInfoModel
            {
                Id = x.Id,
                CustomerClientId = x.CustomerClientId,
                CustomerDBA = x.CustomerDBA,
                AddressType = x.IsMasterCustAddress,
                Address1 = x.Address1,
                Address2 = x.Address2,
                SuiteNo = x.SuiteNo,
                Country = x.Country,
                City = x.City,
                State = x.State,
                Province = x.Province,
                Zip = x.Zip,
                PostalCode = x.PostalCode
            }).FirstOrDefault();
            // When there is no billing row, CustomerBillingInfo keeps whatever the model's
            // initializer gives it.
            if (billing != null)
            {
                model.CustomerBillingInfo = billing;
            }
            return model;
        }
    }
}
