/*
 * Updates credit rows of CustomerClientCreditInsurance, either one at a time or as a batch, and
 * reads a customer's balances and a client/customer invoice breakdown through stored procedures.
 * Every method works on the context held in Entities, which the constructor also hands to the base
 * class as DbContext. The update methods look rows up on that context, change them, pass them to
 * base.Update and then call SaveChanges on a UnitOfWork wrapping the same context. Any failure in
 * them comes back as -1 rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class MasterCustomerBalancesRepository : EntityFrameworkRepository<CustomerClientCreditInsurance, Int32>, IMasterCustomerBalancesRepository
    {

        public DbContext Entities { get; set; }
        public MasterCustomerBalancesRepository()
        {
            this.Entities = new JALRINEXEntities();
            // Points the base class's DbContext at the same instance, so the base class and this
            // class's own queries share one context.
            this.DbContext = this.Entities;
        }

        /// <summary>
        /// CustomerClientCreditInsuranceRepository Save-updates
        /// </summary>
        /// <param name="cust"></param>
        /// <returns></returns>
        public int CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel cust)
        {
            try
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // Matches on both CustomerClientId and the row Id, so only the row with the
                    // supplied insurance id is changed.
                    var tdata = (from x in Entities.Set<CustomerClientCreditInsurance>()
                                 where x.CustomerClientId == cust.CustomerClientId
                                    && x.Id == cust.CustomerClientCreditInsuranceId
                                 select x).FirstOrDefault();

                    // A row whose CustomerClientId does not match is treated as missing: id 7
                    // belonging to client 3, asked for with client 4, returns -1 without saving.
                    if (tdata == null)
                    {
                        return -1;
                    }
                    // Assigns the incoming id to the key; the lookup above ensures the two are
                    // the same.
                    tdata.Id = cust.CustomerClientCreditInsuranceId;
                    tdata.CustomerClientId = cust.CustomerClientId;
                    tdata.CreditInsuranceClientLimit = cust.CreditLine;
                    tdata.CreditCodeId = cust.LineTypeId;
                    // Each update overwrites CreatedBy and CreatedOn with the modifier and the
                    // current time.
                    tdata.CreatedBy = cust.ModifiedBy;
                    tdata.CreatedOn = DateTimeOffset.Now;
                    base.Update(tdata, true);
                    unitOfWork.SaveChanges();
                    // Because the lookup matched on Id, the value returned is the caller's
                    // CustomerClientCreditInsuranceId.
                    return tdata.Id;
                }
            }
            catch (Exception)
            {
                // Missing rows and exceptions both come back as -1, so callers cannot tell them
                // apart.
                return -1;
            }
        }

        /// <summary>
        /// CustomerClientCreditInsuranceRepository Save-updates
        /// </summary>
        /// <param name="cust"></param>
        /// <returns></returns>
        public int BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> cust)
        {
            try
            {
                List<CustomerClientCreditInsurance> customerCreditClient = new List<CustomerClientCreditInsurance>();
                foreach (CustomeClientCreditCodeUpdateModel row in cust)
                {
                    var tdata = new CustomerClientCreditInsurance();
                    // Here the row is found by Id alone, and the input's CustomerClientId is then
                    // written onto it instead of being checked.
                    tdata = (from x in Entities.Set<CustomerClientCreditInsurance>()
                             where x.Id == row.CustomerClientCreditInsuranceId
                             select x).FirstOrDefault();

                    if (tdata == null)
                    {
                        // A missing row ends the whole batch before SaveChanges is reached: with
                        // three inputs where the second Id is unknown, the method returns -1 after
                        // changing only the first entity in memory.
                        return -1;
                    }
                    tdata.CustomerClientId = row.CustomerClientId;
                    // Unlike the single-row update, CreditLine is stored in RefactorClientLimit
                    // here.
                    tdata.RefactorClientLimit = row.CreditLine;
                    tdata.CreditCodeId = row.LineTypeId;
                    tdata.CreatedBy = row.ModifiedBy;
                    tdata.CreatedOn = DateTimeOffset.Now;

                    customerCreditClient.Add(tdata);
                }
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    foreach (CustomerClientCreditInsurance cclient in customerCreditClient)
                    {
                        // An entity with Id 0 also ends the batch with -1 before SaveChanges.
                        if (cclient.Id == 0)
                            return -1;

                        base.Update(cclient, true);
                    }
                    unitOfWork.SaveChanges();
                    // Success returns 1, not a row Id or a count.
                    return 1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// GetCustomerBalancesList
        /// </summary>
        /// <returns></returns>
        public List<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId)
        {
            // This cast throws when Entities has been replaced with a context that is not
            // JALRINEXEntities.
            JALRINEXEntities JALRINEXEntities = (JALRINEXEntities)Entities;
            // The parameter name binds to the @CustomerId placeholder in the EXEC text.
            SqlParameter idParameter = new SqlParameter("CustomerId", CustomerId);
            SqlParameter[] p = { idParameter };
            // ToList enumerates the result right away, so the returned list no longer depends on
            // the context.
            List<MasterCustomerBalancesModel> customerBalanceList = ExecuteStoredProcedure<MasterCustomerBalancesModel>("EXEC JALRINEX_SP_GetCustomerBalances @CustomerId", p).ToList();
            return customerBalanceList;
        }

        /// <summary>
        /// GetBalanceInvoiceDetail
        /// </summary>
        /// <returns></returns>
        public List<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId, int CustomerId)
        {
            JALRINEXEntities JALRINEXEntities = (JALRINEXEntities)Entities;
            SqlParameter idParameterClientId = new SqlParameter("ClientId", ClientId);
            SqlParameter idParameterCustomerId = new SqlParameter("CustomerId", CustomerId);
            // Both parameters are named to match @ClientId and @CustomerId in the EXEC text, and
            // the list is built the same way as in GetCustomerBalancesList.
            SqlParameter[] p = { idParameterClientId, idParameterCustomerId };
            List<BalanceScreenInvoiceViewModel> customerBalanceList = ExecuteStoredProcedure<BalanceScreenInvoiceViewModel>("EXEC JALRINEX_SP_GetBalanceInvoiceDetail @ClientId, @CustomerId", p).ToList();
            return customerBalanceList;
        }

    }
}
