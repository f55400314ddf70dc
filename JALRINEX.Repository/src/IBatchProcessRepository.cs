/*
 * Extends the int-keyed IRepository for BatchProcess with a save that returns an int, queries for
 * credit-line change status and change details, and a read that returns a single credit-line
 * change file entry to process.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IBatchProcessRepository : IRepository<BatchProcess, int>
    {
        int Save(BatchProcess batchdata);

        IEnumerable<BatchProcessModel> GetCreditLineChangeStatus();

        IEnumerable<IXRERIACreditLineChangesModel> GetIXRERIACreditLineChanges(IXRERIACreditLineChangesModel model);

        BatchProcessModel GetCreditLineChangeFileToProcess();
    }
}
