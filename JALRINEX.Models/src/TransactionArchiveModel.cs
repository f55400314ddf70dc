/*
 * Transaction filter whose constructor sets IsArchive after the base defaults run.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class TransactionArchiveModel : TransactionFilterModel
    {
        public TransactionArchiveModel()
        {
            IsArchive = true;
        }
    }
}
