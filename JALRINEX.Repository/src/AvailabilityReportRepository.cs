/*
 * Reads availability report rows for clients, either through two stored procedures that take the
 * same four search parameters or through a LINQ join over report, client and master setup tables.
 * The constructor creates one context that both the inherited DbContext and Entities point to. The
 * stored procedure methods pass the search values straight to SQL. The filter method loads every
 * joined row first and then narrows the list in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Repository
{
    public class AvailabilityReportRepository : EntityFrameworkRepository<JALRINEX.Models.Invoice, int>, IAvailabilityReportRepository
    {
        public System.Data.Entity.DbContext Entities { get; set; }
        /// <summary>
        /// Entities and the inherited DbContext are assigned the same new context object, so the
        /// stored procedure calls and the Set queries run against one instance.
        /// </summary>
        public AvailabilityReportRepository()
        {
            this.Entities = new JALRINEX.Models.JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<Models.AvailabilityReportListModel> getAvailabilityReportSummary(Models.AvailabilityReportSearchModel availabilitysearch)
        {
            try
            {
                var clientId = new System.Data.SqlClient.SqlParameter("@ClientId", availabilitysearch.ClientId);
                var subLoanSetupId = new System.Data.SqlClient.SqlParameter("@SubloansetupId", availabilitysearch.SubLoanSetupId);
                // A null AsofDate is sent as DBNull.Value so the procedure receives SQL NULL; the
                // other three values are passed unchanged.
                var date = new System.Data.SqlClient.SqlParameter("@Asofdate", (object)availabilitysearch.AsofDate ?? DBNull.Value);
                var accountExecutive = new System.Data.SqlClient.SqlParameter("@Accountexecutive", availabilitysearch.AccountExecutive);
                // ToList runs the procedure and reads every row before returning, so any database
                // error surfaces inside this method.
                var queryResult = ExecuteStoredProcedure<Models.AvailabilityReportListModel>(
                        "EXEC [JALRINEX_SP_GetAvailabilityReport] @ClientId, @SubloansetupId,@Asofdate,@Accountexecutive", clientId, subLoanSetupId, date, accountExecutive).ToList();

                return queryResult;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the same four parameters as the summary method but runs the detail procedure,
        /// mapping rows to the same list model.
        /// </summary>
        public IEnumerable<Models.AvailabilityReportListModel> getAvailabilityReportDetail(Models.AvailabilityReportSearchModel availabilitysearch)
        {
            try
            {
                var clientId = new System.Data.SqlClient.SqlParameter("@ClientId", availabilitysearch.ClientId);
                var subLoanSetupId = new System.Data.SqlClient.SqlParameter("@SubloansetupId", availabilitysearch.SubLoanSetupId);
                var date = new System.Data.SqlClient.SqlParameter("@Asofdate", (object)availabilitysearch.AsofDate ?? DBNull.Value);
                var accountExecutive = new System.Data.SqlClient.SqlParameter("@Accountexecutive", availabilitysearch.AccountExecutive);
                var queryResult = ExecuteStoredProcedure<Models.AvailabilityReportListModel>(
                        "EXEC [JALRINEX_SP_GetAvailabilityReportDetail] @ClientId, @SubloansetupId,@Asofdate,@Accountexecutive", clientId,
                        subLoanSetupId, date, accountExecutive).ToList();

                return queryResult;
            }
            catch (Exception)
            {
                throw;
            }

        }
        public IEnumerable<Models.AvailabilityReportListModel> getAvailabilityReportonFilter(Models.AvailabilityReportSearchModel model)
        {
            // Report rows with SubLoanTypeId 5 are left out, and only clients that are active and
            // not archived can match.
            var AvailabilityReports = this.Entities.Set<Models.AvailabilityReport>().AsNoTracking().Where(x => x.SubLoanTypeId != 5);
            var client = this.Entities.Set<Models.ClientDetail>().AsNoTracking().Where(x => x.IsActive == true && x.IsArchive == false);

            // Both joins are inner joins, so a report row with no matching client or master setup
            // is dropped. A client with several master setup rows yields one output row per setup.
            // Null numeric columns become 0, while Date stays nullable. ToList runs this SQL with
            // none of the search filters applied.
            var query = AvailabilityReports
                .Join(client, Ar => Ar.ClientId, clnt => clnt.Id, (Ar, clnt) => new { Ar, clnt })
                .Join(Entities.Set<Models.MasterClientSetup>().AsNoTracking(), x => x.Ar.ClientId, mstcl => mstcl.ClientId,
                (x, mstcl) => new Models.AvailabilityReportListModel
                {
                    ClientId = x.Ar.ClientId,
                    ClientName = x.clnt.CompanyName,
                    SubLoanNo = x.Ar.SubLoanNo,
                    SubLoanSetupId = x.Ar.SubLoanSetupId ?? 0,
                    Sales = x.Ar.Sales ?? 0,
                    GrossCollections = x.Ar.GrossCollections ?? 0,
                    Chargebacks = x.Ar.Chargebacks ?? 0,
                    AdvancesAndFees = x.Ar.AdvancesAndFees ?? 0,
                    NetCollections = x.Ar.NetCollections ?? 0,
                    OverAdvanceFee = x.Ar.OverAdvanceFee ?? 0,
                    AdvanceRate = x.Ar.AdvanceRate ?? 0,
                    CollateralBalance = x.Ar.CollateralBalance ?? 0,
                    EligibleCollateral = x.Ar.EligibleCollateral ?? 0,
                    FundsEmployed = x.Ar.FundsEmployed ?? 0,
                    InEligibleCollateral = x.Ar.InEligibleCollateral ?? 0,
                    MaximumFundsEmployed = x.Ar.MaximumFundsEmployed ?? 0,
                    AvailabilityOrOverAdvance = x.Ar.OverAdvanceAmount ?? 0,
                    Date = x.Ar.OverAdvanceDate,
                    AccountExecutive = mstcl.AccExecutive ?? 0
                }).OrderBy(x => x.ClientName).ToList();

            // Each filter below applies only when its search value is set; a ClientId of 0 or less
            // leaves clients unfiltered.
            IEnumerable<Models.AvailabilityReportListModel> filteredData = query;
            if (model.ClientId > 0)
            {
                filteredData = filteredData.Where(x =>
                     x.ClientId == model.ClientId);
            }
            if (model.SubLoanSetupId > 0)
            {
                filteredData = filteredData.Where(x =>
                     x.SubLoanSetupId == model.SubLoanSetupId);
            }
            if (model.AsofDate != null)
            {

                // Rows match on month and year only, so an AsofDate on the 15th of a month keeps
                // rows from any day of that month and year. Rows with no Date are dropped.
                if (model.AsofDate != null)
                {
                    filteredData = filteredData.Where(x =>
                        (x.Date != null && (x.Date.Value.Date.Month == model.AsofDate.Value.Date.Month && x.Date.Value.Date.Year == model.AsofDate.Value.Date.Year)));
                }
            }
            if (model.AccountExecutive > 0)
            {
                filteredData = filteredData.Where(x =>
                     x.AccountExecutive == model.AccountExecutive);
            }
            // The result is a deferred Where chain over the loaded list, so the filters run again
            // each time the caller enumerates it.
            return filteredData;
        }
    }
}
