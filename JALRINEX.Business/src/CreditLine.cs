/*
 * Saves credit line updates through one repository and asks a separate batch-process repository
 * which credit line change file to process next.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;

    public class CreditLine : BaseBusiness, ICreditLine
    {
        public ICreditLineRepository Repository { get; set; }
        public IBatchProcessRepository BatchRepository { get; set; }

        public CreditLine(ICreditLineRepository repository, IBatchProcessRepository batchRepository)
        {
            Repository = repository;
            BatchRepository = batchRepository;
        }

        public void Save(CreditLineModel creditLineUpdates)
        {
            Repository.Save(creditLineUpdates);
        }

        /// <summary>
        /// Reads nothing from the credit line repository; the answer comes only from the batch
        /// repository.
        /// </summary>
        public BatchProcessModel GetFileNameToProcess()
        {
            return BatchRepository.GetCreditLineChangeFileToProcess();
        }
    }
}
