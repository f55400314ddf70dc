/*
 * Saves ClientEligibility rows singly or in bulk, inserting those with no Id and updating the
 * rest. It reports success as 1 and any exception as -1 rather than throwing.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class ClientEligibilityRepository : EntityFrameworkRepository<ClientEligibility, int>, IClientEligibilityRepository
    {
        public DbContext Entities { get; set; }
        public ClientEligibilityRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }

        public int Save(ClientEligibility clientInvoie)
        {
            try
            {
                int result = 0;
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    // An Id above 0 marks an existing row; 0 or a negative Id creates a new one.
                    if (clientInvoie.Id > 0)
                        this.Update(clientInvoie, true);
                    else
                        this.Create(clientInvoie);

                    context.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                // Every exception, including one from SaveChanges, is swallowed here, so callers
                // see only -1 and no details.
                return -1;
            }


        }

        public int Save(IEnumerable<ClientEligibility> clientInvoies)
        {
            try
            {
                int result = 0;
                // All items are queued and written by one SaveChanges. An empty sequence still
                // returns 1, and an exception from any row makes the whole call return -1.
                using (IUnitOfWork context = new UnitOfWork(this.Entities, isBulk: true))
                {
                    foreach (var model in clientInvoies)
                    {
                        if (model.Id > 0)
                            this.Update(model, true);
                        else
                            this.Create(model);
                    }
                    context.SaveChanges();
                    result = 1;
                }
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
