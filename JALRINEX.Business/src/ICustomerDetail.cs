/*
 * Declares customer detail operations: saving a customer model or a client customer, several
 * BaseLookup, BaseLookupInt and CustomerLookup queries, reads of customer info, address and
 * number, and a search by example model. Several lookups are overloaded on a client id or a name
 * string.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICustomerDetail
    {
        ResponseModel Save(CustomerDetailModel CustomerDetailModel);
        IEnumerable<BaseLookup> GetCustomerforLookup();

        IEnumerable<BaseLookup> GetCustomerLookupforStatements();

        IEnumerable<BaseLookup> GetSurchargeCustomerforLookup();

        IEnumerable<BaseLookupInt> GetCustomerNumberforLookup();

        /// <summary>
        /// Overload of GetCustomerforLookup that narrows the lookup by client id; the form above it
        /// takes no filter.
        /// </summary>
        IEnumerable<BaseLookup> GetCustomerforLookup(int clientId);

        string GetCustomerNumberforCustomer(int customerid);

        OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId);

        /// <summary>
        /// Takes the customer id as a string, while GetCustomerByName below takes an int.
        /// </summary>
        CustomerDetailModel GetCustomerById(string customerId);

        CustomerDetailModel GetCustomerByName(int customerName);

        IEnumerable<CustomerDetailModel> SearchCustomer(CustomerDetailModel model);

        ResponseModel SaveClientCustomer(CustomerDetailModel model);

        IEnumerable<CustomerLookup> GetCustomerLookup();

        string GetCustomerAddress(int id);

        CustomerInfoModel GetCustomerInfo(int clientId, int customerId);

        IEnumerable<BaseLookupInt> GetCustomerType();

        /// <summary>
        /// Resolves a customer number, scoped to a client id, to an int.
        /// </summary>
        int GetCustomerbyCustomerNo(string customerNo, int clientId);

        IEnumerable<CustomerLookup> GetCustomerLookup(string name);

        /// <summary>
        /// Get customer number lookup
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        IEnumerable<CustomerLookup> GetCustomerNoLookup(string number);

        IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name);

    }
}
