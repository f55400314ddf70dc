/*
 * Declares saving a verified invoice update that takes the caller's IUnitOfWork, and a bool test
 * on a file name.
 */
using JALRINEX.Models;
using JALRINEX.Models.BatchProcessing;

namespace JALRINEX.Repository
{
    public interface IInvoiceVerifiedUpdateRepository : IRepository<VerifiedInvoiceUpdate, int>
    {
        void Save(InvoiceVerifiedUpdateModel verifiedinvoice, IUnitOfWork uow);

        bool GetFileName(string fileName);
    }
}
