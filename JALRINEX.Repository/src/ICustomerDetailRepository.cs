/*
 * Declares the main customer data contract for CustomerDetail records keyed by int: saving with or
 * without a contact, lists and lookups, searches, number assignment, deletion and single-customer
 * information. Two settable repository properties carry the customer-client relationship and
 * contact collaborators. Some searches return IQueryable, so further filtering a caller adds
 * composes onto the query before it is enumerated, while others return IEnumerable results.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using System.Linq;
using System.Data.Entity.Infrastructure;

namespace JALRINEX.Repository
{
    public interface ICustomerDetailRepository : IRepository<CustomerDetail, int>
    {
        ICustomerClientRelationshipRepository customerClientRelationshipRep { get; set; }
        ICustomerContactRepository CustomerContactRepository { get; set; }

        int Save(CustomerDetail customerDetail);
        int Save(CustomerDetail customerDetail, CustomerContact contactModel);
        IEnumerable<CustomerDetail> GetCustomerList();
        IEnumerable<BaseLookup> GetCustomerforLookup();
        IEnumerable<BaseLookup> GetCustomerLookupforStatements();
        IEnumerable<BaseLookup> GetSurchargeCustomerforLookup();
        IEnumerable<BaseLookup> GetCustomerforLookup(int clientId);
        IEnumerable<BaseLookupInt> GetCustomerNumberforLookup();
        string GetCustomerNumberforCustomer(int customerid);
        /// <summary>
        /// Takes the id as a string, unlike the int ids used elsewhere here; GetCustomerByName
        /// below takes an int.
        /// </summary>
        CustomerDetailModel GetCustomerById(string customerId);
        CustomerDetailModel GetCustomerByName(int customerName);
        OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId);
        IQueryable<CustomerDetail> SearchCustomer(CustomerDetail model);
        IQueryable<CustomerLookup> GetCustomerLookup();
        CustomerInfoModel GetCustomerInfo(int clientId, int customerId);
        void AssignCustomerNumber(CustomerDetail customerDetail);
        void CreateCustomer(int CustomerId, string CustomerNo);
        void deleteCustomerList(CustomerQueueDeleteModel CustomerIds);
        /// <summary>
        /// The bool phone test also takes an id, like the name tests in the sibling repositories.
        /// </summary>
        bool GetCustomerByPhone(int id, string phone);
        int GetCustomerByCustomerNo(string customerNo, int ClientId);
        string GetLastCustomerNo();
        /// <summary>
        /// GetCustomerLookup is overloaded: the parameterless form returns IQueryable, while this
        /// name form returns IEnumerable.
        /// </summary>
        IEnumerable<CustomerLookup> GetCustomerLookup(string name);
        IQueryable<CustomerLookup> GetCustomerNoLookup(string number);
        IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name);
    }    
}
