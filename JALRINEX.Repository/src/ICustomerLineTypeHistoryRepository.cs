/*
 * Declares saving of a customer line type history entry, with a keepcontext flag passed through.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerLineTypeHistoryRepository
    {
        int Save(CustLineTypeHistory linetypehistory, bool keepcontext);
    }
}
