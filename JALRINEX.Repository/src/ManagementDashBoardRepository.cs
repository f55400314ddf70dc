/*
 * Builds the management dashboard. One stored procedure returns summary rows for a date, and those
 * rows are then narrowed in memory by the search model's client, participant, loan type, account
 * executive, recourse, participant-inclusion and group filters. getClientAgingSummaryDetail
 * returns receivable aging buckets for a client and date from a second procedure. getExportData
 * calls the summary method, runs the aging procedure itself, left-joins the aging rows onto the
 * summary rows and filters the joined rows again.
 */
using System;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class ManagementDashBoardRepository : EntityFrameworkRepository<Invoice, int>, IManagementDashBoardRepository
    {
        public DbContext Entities { get; set; }

        // constructor used at the time of Dependancy Injection
        public ManagementDashBoardRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #region IManagementDashBoardRepository methods Implementation
        /// <summary>
        /// Gets the Management DashBoard Receivable Summary and Exposure Summary lists based on client and as of date.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ManagementDashboardListModel> getManagementDashBoardSummary(ManagementDashboardSearchModel managementDashBoardSearch)
        {

            try
            {
                // Only the date goes to the procedure. Every other filter is applied to the
                // returned rows below.
                var param1 = new SqlParameter("DATE", managementDashBoardSearch.Date);
                var param = new[] { param1 };

                var ManagmentDashBoardList = ExecuteStoredProcedure<ManagementDashboardListModel>("EXEC [JALRINEX_SP_GetManagementDashBoard] @DATE", param);

                // Each active filter adds a Where, so the filters combine with AND. Zero means no
                // filter for the id fields, and -1 means no filter for RecourseId and GroupCode.
                if (managementDashBoardSearch != null)
                {
                    if (managementDashBoardSearch.ClientId != 0)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.ClientId == managementDashBoardSearch.ClientId);
                    }
                    if (managementDashBoardSearch.ParticipantId != 0)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.ParticipantId == managementDashBoardSearch.ParticipantId);
                    }
                    if (managementDashBoardSearch.LoanTypeId != 0)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.LoanTypeId == managementDashBoardSearch.LoanTypeId);
                    }
                    if (managementDashBoardSearch.AccountExecutive != 0)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.AccountExeId == managementDashBoardSearch.AccountExecutive);
                    }
                    // Here -1, not 0, is the value that turns the filter off, so a RecourseId of 0
                    // keeps only rows whose Recourse is 0.
                    if (managementDashBoardSearch.RecourseId != -1)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.Recourse == managementDashBoardSearch.RecourseId);
                    }
                    // When participants are excluded, only rows with ParticipantId 0 remain. A
                    // non-zero ParticipantId filter combined with this one therefore leaves no
                    // rows.
                    if (!managementDashBoardSearch.IncludeParticipant)
                    {
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.ParticipantId == 0);
                    }

                    // Dashboard GroupCode filter
                    if (managementDashBoardSearch.GroupCode != -1)
                    {
                        // GroupCode is cast to int before it is compared with the row's GroupCode.
                        ManagmentDashBoardList = ManagmentDashBoardList.Where(x => x.GroupCode == (int)managementDashBoardSearch.GroupCode);
                    }
                }

                // Where is deferred, so the filters run when the caller enumerates the result.
                return ManagmentDashBoardList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the client Aging Summary records.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ClientAgingSummaryModel> getClientAgingSummaryDetail(ManagementDashboardSearchModel managementDashBoardSearch)
        {
            try
            {
                // Unlike the summary, this query sends the client id to the procedure itself, so
                // the client filter is applied in the database.
                var param1 = new SqlParameter("ClientId", managementDashBoardSearch.ClientId);
                var param2 = new SqlParameter("DATE", managementDashBoardSearch.Date);
                var param = new[] { param1, param2 };
                return ExecuteStoredProcedure<ClientAgingSummaryModel>("EXEC JALRINEX_SP_GetReceivableClientAgingDetail @ClientId,@DATE", param);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// gets data for dashboard export for client loan type..
        /// </summary>
        /// <param name="managementDashBoardSearch"></param>
        /// <returns></returns>
        public IEnumerable<ManagementDashboardExportModel> getExportData(ManagementDashboardSearchModel managementDashBoardSearch)
        {
            // The summary rows come back already filtered by the search model, GroupCode included.
            var ManagmentDashBoardList = getManagementDashBoardSummary(managementDashBoardSearch);

            var param1 = new SqlParameter("ClientId", managementDashBoardSearch.ClientId);
            var param2 = new SqlParameter("DATE", managementDashBoardSearch.Date);
            var param = new[] { param1, param2 };
            // ToList reads the aging rows once, so the join below scans this list instead of
            // running the procedure again.
            var ClientAgingList = ExecuteStoredProcedure<ClientAgingSummaryModel>("EXEC JALRINEX_SP_GetReceivableClientAgingDetail @ClientId, @DATE", param).ToList();

            // SelectMany with DefaultIfEmpty works as a left outer join. Each summary row is
            // paired with every aging row of the same client, but only when its LoanTypeId is 1;
            // other rows are paired with null and get 0 in all aging columns. A null EstimatedFees
            // also becomes 0. For example, a client with loan types 1 and 2 and one aging row
            // yields two export rows: the type 1 row with the aging buckets and the type 2 row
            // with zeros.
            var ManagmentDashBoardExportList = ManagmentDashBoardList.SelectMany(client =>
                                            ClientAgingList.Where(x => x.ClientId == client.ClientId && client.LoanTypeId==1)
                                            .DefaultIfEmpty(), (client, clientAging) => new ManagementDashboardExportModel
                                            {
                                                ClientId = client.ClientId,
                                                ParticipantId = client.ParticipantId,
                                                ClientName = client.ClientName,
                                                Recourse = client.Recourse,
                                                ParticipantName = client.ParticipantName,
                                                LoanTypeId = client.LoanTypeId,
                                                LoanType = client.LoanType,
                                                CreditLimit = client.CreditLimit,
                                                GrossCollateral = client.GrossCollateral,
                                                Ineligibles = client.Ineligibles,
                                                IneligiblePercent = client.IneligiblePercent,
                                                NetCollateral = client.NetCollateral,
                                                LoanBalance = client.LoanBalance,
                                                AdvanceRate = client.AdvanceRate,
                                                Availability = client.Availability,
                                                RecourseNonRecourse = client.RecourseNonRecourse,
                                                AccountExeId = client.AccountExeId,
                                                AccountExecutive = client.AccountExecutive,
                                                SalesMTD = client.SalesMTD,
                                                NetCollectionsMTD = client.NetCollectionsMTD,
                                                ChargeBackMTD = client.ChargeBackMTD,
                                                FeesMTD = client.FeesMTD,
                                                LedgerDebt = client.LedgerDebt,
                                                EstimatedFees = client.EstimatedFees == null ? 0 : client.EstimatedFees,
                                                ContingentLiability = client.ContingentLiability,
                                                ClientRisk = client.ClientRisk,
                                                TotalReceivables = clientAging == null ? 0 : clientAging.TotalReceivables,
                                                Discounts = clientAging == null ? 0 : clientAging.Discounts,
                                                NetReceivables = clientAging == null ? 0 : clientAging.NetReceivables,
                                                Current_ = clientAging == null ? 0 : clientAging.Current_,
                                                Days_1_30 = clientAging == null ? 0 : clientAging.Days_1_30,
                                                Days_31_60 = clientAging == null ? 0 : clientAging.Days_31_60,
                                                Days_61_90 = clientAging == null ? 0 : clientAging.Days_61_90,
                                                Days_91_120 = clientAging == null ? 0 : clientAging.Days_91_120,
                                                Days_Above120 = clientAging == null ? 0 : clientAging.Days_Above120,
                                            });

            // Filtering grid based on serch filters passed as argument
            if (managementDashBoardSearch != null)
            {
                // These filters repeat the ones getManagementDashBoardSummary already applied, now
                // on the joined rows. GroupCode is not repeated here; it takes effect only through
                // that earlier call.
                if (managementDashBoardSearch.ClientId != 0)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.ClientId == managementDashBoardSearch.ClientId);
                }
                if (managementDashBoardSearch.ParticipantId != 0)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.ParticipantId == managementDashBoardSearch.ParticipantId);
                }
                if (managementDashBoardSearch.LoanTypeId != 0)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.LoanTypeId == managementDashBoardSearch.LoanTypeId);
                }
                if (managementDashBoardSearch.AccountExecutive != 0)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.AccountExeId == managementDashBoardSearch.AccountExecutive);
                }
                if (managementDashBoardSearch.RecourseId != -1)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.Recourse == managementDashBoardSearch.RecourseId);
                }
                if (!managementDashBoardSearch.IncludeParticipant)
                {
                    ManagmentDashBoardExportList = ManagmentDashBoardExportList.Where(x => x.ParticipantId == 0);
                }                
            }
            // The join and filters are deferred, so they run when the caller enumerates the
            // result.
            return ManagmentDashBoardExportList;
        }
        #endregion


    }
}
