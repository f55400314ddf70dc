/*
 * Records a batch of verified-invoice updates. It saves a batch-process record, bulk-inserts the
 * update rows, and then runs a stored procedure keyed by the new batch id to apply the status
 * change. It also checks whether an uploaded file name already appears in earlier update rows.
 */
using System.Linq;
using JALRINEX.Models;
using System.Data;
using System.Data.Entity;
using System.Collections.Generic;
using JALRINEX.Models.BatchProcessing;
using AutoMapper;

namespace JALRINEX.Repository
{
    public class InvoiceVerifiedUpdateRepository : EntityFrameworkRepository<VerifiedInvoiceUpdate, int>, IInvoiceVerifiedUpdateRepository
    {
        public DbContext Entities { get; set; }
        public IBatchProcessRepository batchProcessRepository { get; set; }
        // constructor used at the time of Dependancy Injection
        public InvoiceVerifiedUpdateRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// The batch record is saved and the unit of work committed before the bulk insert, so bpId
        /// can be passed to the stored procedure. When the list is empty, only the batch record is
        /// written.
        /// </summary>
        public void Save(InvoiceVerifiedUpdateModel invoiceverified,IUnitOfWork uow)
        {
            
            // A local AutoMapper configuration is built for this save.
            var mapperConfig = new MapperConfiguration(x =>
            {
                x.CreateMap<BatchProcessModel, BatchProcess>();
            });
            BatchProcess batchProcess = mapperConfig.CreateMapper().Map<BatchProcessModel, BatchProcess>(invoiceverified.batchProcess, new BatchProcess());
            // A new BatchProcessRepository is created on every call, replacing whatever the
            // property held.
            batchProcessRepository = new BatchProcessRepository();
            int bpId = batchProcessRepository.Save(batchProcess);
            uow.SaveChanges();
            // for save verified invoice list
            if (invoiceverified.LstVerifiedInvoiceUpdate.Count > 0)
            {
                List<VerifiedInvoiceUpdate> LstVerifiedInvoiceUpdate = new List<VerifiedInvoiceUpdate>();
                foreach(var data in invoiceverified.LstVerifiedInvoiceUpdate)
                {
                    LstVerifiedInvoiceUpdate.Add(data);
                }
                // The rows are copied into a new list and converted to a DataTable, which
                // BulkInsert writes to dbo.VerifiedInvoiceUpdate.
                DataTable dataracks = LstVerifiedInvoiceUpdate.ToDataTable();
                BulkInsert("dbo.VerifiedInvoiceUpdate", dataracks);
                ((JALRINEXEntities)this.Entities).JALRINEX_SP_InvoiceVerifiedStatusUpdate(bpId);
            }
        }

        /// <summary>
        /// to check uploaded filename is replicate or not
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool GetFileName(string FileName)
        {
            // Uses a separate context that is disposed at the end. The match on OriginalFileName
            // runs as an exact comparison in the database query and returns true when any stored
            // row has that name.
            using (var context = new JALRINEXEntities())
            {
                bool c = context.VerifiedInvoiceUpdates.Any(x => x.OriginalFileName == FileName);
                return c;
            }
        }
    }
}
