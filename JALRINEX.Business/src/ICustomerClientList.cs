using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Customer and client listings and lookups.
    /// </summary>
    public interface ICustomerClientList
    {
        /// <summary>
        /// Get customer client filtered list
        /// </summary>
        /// <param name="custsearch"></param>
        /// <returns></returns>
        IEnumerable<CustomerClientListModel> getCustomerClientFilteredList(CustomerClientSearchModel custsearch);

        /// <summary>
        /// Get Customer client lookups
        /// </summary>
        /// <returns></returns>
        ResultModel getCustomerClientLookUps();

        /// <summary>
        /// Both customer lookups are scoped to one client and use int keys.
        /// </summary>
        IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId);

        /// <summary>
        /// This variant returns unpaid customers only.
        /// </summary>
        IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId);


        /// <summary>
        /// Builds the customer information for order submission from the client and customer pair.
        /// </summary>
        CustomerInfoModel GetCustomerClientInfoforOrderSubmission(int clientId, int customerId);
    }
}
