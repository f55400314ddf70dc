using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Relationships between master customers and clients.
    /// </summary>
    public interface ICustomerClientRelationship
    {
        /// <summary>
        /// get filtered list of master customer
        /// </summary>
        /// <param name="Phone"></param>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm);
        
        /// <summary>
        /// get cunstomer client relation ship
        /// </summary>
        /// <param name="customerId"></param>
        /// <returns></returns>
        CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId);

        /// <summary>
        /// add or update customer client relationship
        /// </summary>
        /// <param name="CustomerClientRelationship"></param>
        /// <returns></returns>
        ResponseModel SaveCustClientRelationship(CustomerClientRelationshipModel CustomerClientRelationship);

        /// <summary>
        /// Checks for an existing relationship for the client and customer pair, so callers can
        /// avoid duplicates before saving.
        /// </summary>
        bool CheckCustomerClientRelationshipExists(int clientId, int customerId);

        /// <summary>
        /// Get Customer Client Relationship
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        CustomerClientRelationshipModel GetCustClientDetail(int id);
    }
}
