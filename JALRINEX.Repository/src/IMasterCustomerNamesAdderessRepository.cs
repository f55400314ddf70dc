/*
 * Reads and saves customer name and address data. It lists a customer's name and address records,
 * saves a CustomerDetail, and saves a customer together with a refactor customer number change.
 * Four collaborating repositories, covering credit insurance, refactored number history, credit
 * info and customer detail, are settable properties on the instance.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerNamesAdderessRepository
    {

        ICustomerCreditInsuranceRepository CustomerCreditRepository { get; set; }
        IRefactoredCustomerNoHistoryRepository RefacCustomerNoHistoryRepository { get; set; }
        IMasterCustomerCreditInfoRepository MasterCustomerCreditInfoRepository { get; set; }
        ICustomerDetailRepository CustomerDetailRepository { get; set; }

        IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId);

        int Save(CustomerDetail cus);

        /// <summary>
        /// Takes the new and the old refactor customer numbers along with the customer model.
        /// </summary>
        int SaveCustomerAndRefactorCustomerNo(MasterCustomerNameAddressModel cust, string refactorCustomerNo, string oldRefactorcustomerNo);
    }
}
