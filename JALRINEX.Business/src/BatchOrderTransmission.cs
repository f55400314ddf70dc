/*
 * Hands batch-order transmission requests straight to its repository: the list of transmissions,
 * and a single file looked up by name, with no added logic.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class BatchOrderTransmission : IBatchOrderTransmission
    {
        public IBatchOrderTransmissionRepository Repository { get; set; }

        public BatchOrderTransmission(IBatchOrderTransmissionRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// The file name is passed on unchanged; what happens when no file matches depends on the
        /// repository.
        /// </summary>
        public DocumentLiteModel GetBatchOrderFileByName(string fileName)
        {
            return Repository.GetBatchOrderFilebyName(fileName);
        }

        public IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList()
        {
            return Repository.GetBatchOrderList();
        }
    }
}
