/*
 * Records batch-process runs and reads credit-line-change batches, and fetches credit line changes
 * through a stored procedure. Save uses the same Id-based create-or-update as the other
 * repositories and commits through a UnitOfWork. GetCreditLineChangeStatus lists
 * credit-line-change batches with the name of the user who started each one.
 * GetCreditLineChangeFileToProcess returns one batch whose file has not been processed yet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;

using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class BatchProcessRepository : EntityFrameworkRepository<BatchProcess, int>, IBatchProcessRepository, IRepository<BatchProcess, int>
    {
        public DbContext Entities { get; set; }

        public BatchProcessRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
     
        }

        public int Save(BatchProcess batchdata)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Id above zero updates the row; otherwise a new row is created. The Id is read
                // after the commit.
                if (batchdata.Id > 0)
                {
                    Update(batchdata, true);
                }
                else
                {
                    Create(batchdata);

                }
                unitOfWork.SaveChanges();
            }
            return batchdata.Id;
        }

        public IEnumerable<BatchProcessModel> GetCreditLineChangeStatus()
        {
            // The query is deferred until it is enumerated. The inner join on StartedBy leaves out
            // batches whose starter has no User row.
            return Entities.Set<BatchProcess>().Where(x => x.BatchTypeId == (int)GlobalEnums.BatchType.CreditLineChanges).Join(Entities.Set<User>(), batch => batch.StartedBy,user => user.Id,(batch, user) => new BatchProcessModel
            {
                Id = batch.Id,
                StartedDate = batch.StartedDate,
                startedByName = user.Name,
                Status = batch.ProcessMessage,
                EndDate = batch.EndDate,
                RecordCount = batch.RecordCount

            });
        }

        public IEnumerable<IXRERIACreditLineChangesModel> GetIXRERIACreditLineChanges(IXRERIACreditLineChangesModel model)
        {
            // A null CustomerId or the literal text "null" becomes DBNull; any other value goes
            // through Convert.ToInt32, so "15" becomes 15 and non-numeric text throws.
            SqlParameter Pid = model.CustomerId == null || model.CustomerId == "null" ? new SqlParameter("CustomerId", System.DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(model.CustomerId));

            // Unlike CustomerId, a missing CustomerNo is sent as an empty string, not DBNull;
            // other values are trimmed.
            SqlParameter Pno = new SqlParameter("CustomerNo", model.CustomerNo == null || model.CustomerNo == "null" ? "" : model.CustomerNo.Trim());

            SqlParameter Ptype = new SqlParameter("LineType", model.LineType);

            SqlParameter Pdate = model.UpdatedDate == null ? new SqlParameter("UpdatedDate", System.DBNull.Value) : new SqlParameter("UpdatedDate", model.UpdatedDate);
            object[] parameter = new object[] { Pid, Pno, Ptype, Pdate };
            // The array order matches the @ placeholders in the EXEC text, and ToList runs the
            // procedure right away.
            var list = ExecuteStoredProcedure<IXRERIACreditLineChangesModel>("EXEC JALRINEX_Sp_GetCreditLineChanges @CustomerId,@CustomerNo,@LineType,@UpdatedDate", parameter).ToList();
            return list;
        }



        public BatchProcessModel GetCreditLineChangeFileToProcess()
        {
            // Replaces Entities with a fresh context, so the query does not read entities tracked
            // by the earlier one. Later uses of Entities on this instance also get the new
            // context.
            Entities = new JALRINEXEntities();
            // A batch qualifies when it is a credit-line-change batch, has no EndDate, has a
            // FileName and has IsProcess false. There is no ordering, so if several qualify, any
            // one may come back; if none qualify, the result is null.
            return Entities.Set<BatchProcess>().Where(x => x.BatchTypeId == (int)GlobalEnums.BatchType.CreditLineChanges && x.EndDate == null && x.FileName != null && x.IsProcess == false).Select(batch => new BatchProcessModel
            {
                FileName = batch.FileName,
                Id = batch.Id,
                BatchTypeId = (int)batch.BatchTypeId,
                StartedBy = batch.StartedBy,
                StartedDate = batch.StartedDate
            }).FirstOrDefault();
        }
    }
}
