/*
 * Declares a credit info update and a line type history list for a customer id.
 */
using System.Collections.Generic;
using JALRINEX.Models;
namespace JALRINEX.Business
{
    public interface IMasterCustomerCreditInfo
    {
        ResponseModel CustomerCreditInfoUpdate(MasterCustomerCreditInformationModel info);

        IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int customerId);
    }
}
