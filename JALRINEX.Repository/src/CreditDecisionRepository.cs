/*
 * Saves a credit decision batch in a fixed order. It maps the batch header and saves it to get a
 * batch id, then stamps that id on every decision record. Next it bulk-inserts the records into
 * dbo.CreditDecision and runs a stored procedure for that batch. The caller supplies the unit of
 * work and owns its lifetime; SaveChanges is called on it right after the batch header is saved.
 */
using AutoMapper;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;


namespace JALRINEX.Repository
{
    public class CreditDecisionRepository : EntityFrameworkRepository<CreditDecision, int>, ICreditDecisionRepository
    {
        public DbContext Entities { get; set; }
        public IBatchProcessRepository batchProcessRepository { get; set; }
        public CreditDecisionRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public void Save(CreditDecisionModel creditDecision, IUnitOfWork uow)
        {
            // A local AutoMapper configuration is built on every call and does not affect other
            // users of AutoMapper.
            var mapper = new MapperConfiguration(x =>
            {
                x.CreateMap<BatchProcessModel, BatchProcess>();
            }).CreateMapper();

            // The mapped values go into a new BatchProcess entity, which becomes the header row
            // that the records refer to.
            BatchProcess batch = mapper.Map<BatchProcessModel, BatchProcess>(creditDecision.batchProcess, new BatchProcess());
            // A new repository is created on every call and replaces any instance already assigned
            // to the property.
            batchProcessRepository = new BatchProcessRepository();

            int batchId = batchProcessRepository.Save(batch);
            uow.SaveChanges();
            // An empty record list skips both the bulk insert and the procedure. The list itself
            // must not be null.
            if (creditDecision.lstCreditDecisionRecord.Count > 0)
            {
                List<CreditDecisionRecordModel> lstCreditDecisionRecord = new List<CreditDecisionRecordModel>();
                foreach (var decision in creditDecision.lstCreditDecisionRecord)
                {
                    // The batch id is written into the caller's record objects themselves, and the
                    // new list holds the same objects.
                    decision.BatchId = batchId;
                    lstCreditDecisionRecord.Add(decision);
                }
                DataTable table = DataTableConvertor.ToDataTable<CreditDecisionRecordModel>(lstCreditDecisionRecord);
                // The procedure runs after the bulk insert, so it gets the batch id only once that
                // batch's rows are in the table.
                BulkInsert("dbo.CreditDecision", table);
                (Entities as JALRINEXEntities).JALRINEX_Sp_UpdateCreditDecision(batchId);
            }
        }

    }
}
