/*
 * Defines saves for customer credit data: credit insurance, name and address with a refactor
 * customer number change, and credit information with a line type history entry. The line type
 * history and refactored customer number history repositories are settable properties rather than
 * method arguments, so they are supplied on the instance itself.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerCreditInfoRepository
    {
        ICustomerLineTypeHistoryRepository CustomerLineTypeHistoryRepository { get; set; }
        IRefactoredCustomerNoHistoryRepository RefacCustomerNoHistoryRepository { get; set; }
        int Save(CustomerCreditInsurance info, bool keepcontext);
        /// <summary>
        /// The new and the previous refactor customer number are passed side by side with the name
        /// and address model.
        /// </summary>
        int Save(MasterCustomerNameAddressModel cr, string refactorCustomerNo, string oldRefactorcustomerNo);
        int SaveAndAddLinetypeHistory(MasterCustomerCreditInformationModel cr, int? oldLineTypeId, string newLinetypeName);
        IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int customerId);
    }
}
