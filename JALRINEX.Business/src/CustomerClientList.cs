/*
 * Serves customer-to-client lists and lookups, mostly by passing calls to its repository. It also
 * combines the client and customer lookups from the injected detail services into one result.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;
    using System.Collections.Generic;

    public class CustomerClientList : ICustomerClientList
    {
        public ICustomerClientListRepository Repository { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public ICustomerDetail CustomerDetail { get; set; }

        public CustomerClientList(ICustomerClientListRepository repository, IClientDetail clientDetail, ICustomerDetail customerDetail)
        {
            Repository = repository;
            ClientDetail = clientDetail;
            CustomerDetail = customerDetail;

        }

        /// <summary>
        /// The filtering is done in the repository, which receives the search model unchanged.
        /// </summary>
        public IEnumerable<CustomerClientListModel> getCustomerClientFilteredList(CustomerClientSearchModel custsearch)
        {
            return Repository.GetCustomerClientFilteredList(custsearch);
        }

        /// <summary>
        /// Both lists go into the result's Lookups dictionary under the keys ClientNameList and
        /// CustomerNameList, and callers must read them by those exact keys. Each call queries both
        /// services.
        /// </summary>
        public ResultModel getCustomerClientLookUps()
        {
            var returnResult = new ResultModel()
            {
                Lookups = { { "ClientNameList", ClientDetail.GetClientforLookup() }, { "CustomerNameList", CustomerDetail.GetCustomerforLookup() } }
            };

            return returnResult;
        }

        public IEnumerable<BaseLookupInt> GetCustomerLookupforClient(int ClientId)
        {
            return Repository.GetCustomerLookupforClient(ClientId);
        }

        /// <summary>
        /// Takes the same client filter as GetCustomerLookupforClient, but uses a separate
        /// repository query that returns only unpaid customers.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetUnPaidCustomerLookupforClient(int ClientId)
        {
            return Repository.GetUnPaidCustomerLookupforClient(ClientId);
        }

        public CustomerInfoModel GetCustomerClientInfoforOrderSubmission(int clientId, int customerId)
        {
            CustomerInfoModel returnResult = Repository.GetCustomerClientInfoforOrderSubmission(clientId, customerId);
            return returnResult;
        }
    }
}
