/*
 * Declares one add-or-update member for name and address records, and a list by customer id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IMasterCustomerNamesAdderess
    {
        ResponseModel CustomerNameAddressAddUpdate(MasterCustomerNameAddressModel cust);

        IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId);
    }
}
