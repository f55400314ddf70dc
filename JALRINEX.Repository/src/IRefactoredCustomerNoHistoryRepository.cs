/*
 * Exposes a single save for a refactored customer number history record, returning an int.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IRefactoredCustomerNoHistoryRepository
    {
        int Save(RefactoredCustomerNoHistory refaccustomerhistory);
    }
}
