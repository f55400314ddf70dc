/*
 * Declares storage and queries for CustomerClientRelationship records keyed by int: filtered
 * search by phone and term, existence checks, lookups, saving with an int result, and updating a
 * customer number under a client and sub-loan.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerClientRelationshipRepository : IRepository<CustomerClientRelationship, int>
    {
        IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm);
        CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId);
        int Save(CustomerClientRelationship customerClientRelationship);
        bool CheckCustomerClientRelationshipExists(int ClientId, int CustomerId);
        IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId);
        void UpdateCustomerClientRelationship(int CustomerId, string CustomerNo, int clientId, int subLoanId);
        ClientMaintenanceClientLookupModel GetCustomerByClient(int clientId);
        /// <summary>
        /// Returns only a bool, unlike the other Get members here, which return models or lists.
        /// </summary>
        bool GetCustomerByPhone(string phone);

        CustomerClientRelationshipModel GetCustClientDetail(int id);
    }
}
