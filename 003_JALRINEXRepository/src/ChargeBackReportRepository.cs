using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using JALRINEX.Common;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Each repository creates its own context and hands the same instance to the base class, so
    /// base queries and the ones here share one context.
    /// </summary>
    public class ChargeBackReportRepository : EntityFrameworkRepository<Invoice, int>, IChargeBackReportRepository
    {
        public DbContext Entities { get; set; }
        int Dilutivechargeback = 4;
        int NonDilutivechargeback = 5;
        int assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.ApprovedChecked);
        public ChargeBackReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId)
        {
            // Only customers whose client relationship and customer record are both active are
            // listed for the given client.
            var result = Entities.Set<CustomerClientRelationship>().AsNoTracking().Where(x => x.IsActive == true)
                .Join(Entities.Set<CustomerDetail>().AsNoTracking().Where(x => x.IsActive == true),
                                 custclnt => custclnt.CustomerId,
                                 cust => cust.Id,
                                 (custclnt, cust) => new
                                 {
                                     custclnt,
                                     cust
                                 })
                                .OrderBy(x => x.cust.CustomerName)
                                .Where(x => x.custclnt.ClientId == clientId)
                                .Select(rslt => new
                                {
                                    Id = rslt.cust.Id,
                                    CustomerName = rslt.cust.CustomerName,
                                }).Distinct();

            // Grouping on id and name collapses the duplicates left by several active relationship
            // rows. StringConvert turns the id into text in SQL because the lookup value is a
            // string, and Trim removes the left padding it adds.
            return result.GroupBy(t => new { Id = t.Id, CustomerName = t.CustomerName })
                        .Select(g => new BaseLookup { text = g.Key.CustomerName.Trim(), value = SqlFunctions.StringConvert((decimal?)g.Key.Id).Trim() }).OrderBy(x => x.text);
        }

        public IEnumerable<ChargeBackReportModel> GetChargeBackReportList(ChargeBackReportModel chargebackmodel)
        {
            try
            {
                // The procedure receives only the current time with its offset, so the passed
                // model does not narrow the report.
                var DateOFG = new SqlParameter("DATE", DateTimeOffset.Now);
                return ExecuteStoredProcedure<ChargeBackReportModel>("EXEC [JALRINEX_SP_GetChargeBackReportMonthly] @DATE", DateOFG).ToList();

            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
