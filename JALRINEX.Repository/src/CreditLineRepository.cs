/*
 * Saves a batch of credit line changes. It maps and saves a batch header to get its id, and stamps
 * that id on every record. It then bulk-inserts the records into dbo.CreditLineChange and runs the
 * update procedure for the batch. Unlike the credit decision save, this method creates its own
 * unit of work and calls SaveChanges once, at the end.
 */
using AutoMapper;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;


namespace JALRINEX.Repository
{
    public class CreditLineRepository : EntityFrameworkRepository<CreditLineChange, int>, ICreditLineRepository
    {
        public DbContext Entities { get; set; }
        public IBatchProcessRepository batchProcessRepository { get; set; }
        public CreditLineRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public void Save(CreditLineModel creditLineChanges)
        {

            using (var uow = new UnitOfWork(Entities as JALRINEXEntities))
            {
                // A local AutoMapper configuration is built on every call.
                var mapper = new MapperConfiguration(x =>
                {
                    x.CreateMap<BatchProcessModel, BatchProcess>();
                }).CreateMapper();
                // The mapped header is saved through a new BatchProcessRepository, and its return
                // value is used as the batch id.
                BatchProcess batch = mapper.Map<BatchProcessModel, BatchProcess>(creditLineChanges.batchProcess, new BatchProcess());
                batchProcessRepository = new BatchProcessRepository();
                int batchId = batchProcessRepository.Save(batch);
                List<CreditLineRecordModel> lstCreditLineecords = new List<CreditLineRecordModel>();
                // The record list must not be null. An empty list still leads to a bulk insert of
                // an empty table and a call to the procedure.
                foreach (var line in creditLineChanges.lstCreditLineRecord)
                {
                    // The batch id is set on the caller's record objects, which tie each change
                    // row to the header.
                    line.BatchId = batchId;
                    lstCreditLineecords.Add(line);
                }
                DataTable table = DataTableConvertor.ToDataTable<CreditLineRecordModel>(lstCreditLineecords);
                BulkInsert("dbo.CreditLineChange", table);
                (Entities as JALRINEXEntities).JALRINEX_Sp_UpdateCreditLine(batchId);
                // This SaveChanges runs after the bulk insert and the procedure. It only saves
                // changes that are tracked in the context.
                uow.SaveChanges();
            }
        }
    }
}
