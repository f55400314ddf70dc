/*
 * Reads a client's collateral and availability figures through stored procedures and shapes the
 * rows into view models. Accounts-receivable figures come from one procedure and per-sub-loan-type
 * figures from another. GetCombinedClientStatus calls both, converts every row into one combined
 * shape and sums the rows into a single client total. The context built in the constructor is
 * exposed through both the Entities and DbContext properties, while the setup-details path opens
 * its own short-lived context. A further procedure supplies the ineligible detail for a client.
 */
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public class ClientStatusRepository : EntityFrameworkRepository<ClientDetail, int>, IClientStatusRepository
    {
        /// <summary>
        /// Holds the same context object that the constructor also assigns to DbContext, so code
        /// using either property works against one instance.
        /// </summary>
        public DbContext Entities { get; set; }

        public ClientStatusRepository()
        {
            // The context is created before it is handed to DbContext, so DbContext is never left
            // unset once construction finishes.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public ClientStatusSetupModel GetClientARDetails(int clientId)
        {
            // Delegates to the private builder and adds no logic of its own.
            return SetClientStatusDetails(clientId);
        }
        private ClientStatusSetupModel SetClientStatusDetails(int clientId)
        {
            // This context is separate from the shared one and is disposed when the block exits,
            // after the model has been constructed.
            using (var clientContext = new JALRINEXEntities())
            {
                return new ClientStatusSetupModel();
            }
        }
        public ClientStatusARModel GetARClientStatus(int clientId)
        {
            // Runs the AR procedure with the client id as its only parameter and maps the first
            // returned row. If the procedure returns no rows, FirstOrDefault yields null.
            var clientStatusARDetail = (from clientStatus in ExecuteStoredProcedure<JALRINEX_SP_GetClientStatusARDetail1_Result>(
                                                @"JALRINEX_SP_GetClientStatusARDetail @ClientId", new System.Data.SqlClient.SqlParameter("@ClientId", clientId))
                                        select new ClientStatusARModel
                                        {
                                            // NetAvailable is derived rather than read:
                                            // GrossAvailable 100,000 less FundsEmployed 60,000
                                            // less EstimatedFee 1,500 gives 38,500.
                                            // GrossAvailable.Value throws if that column is null.
                                            GrossReceivable = clientStatus.GrossReceivable,
                                            IneligibleSetAsides = clientStatus.IneligibleSetAsides,
                                            IneligibleInvoices = clientStatus.IneligibleInvoices,
                                            NetEligibleAR =  (decimal)clientStatus.NeteligibleAccountReceivables,
                                            xAdavanceRate = clientStatus.xAdvanceRate,
                                            GrossAvailable = clientStatus.GrossAvailable,
                                            FundsEmployed = clientStatus.FundsEmployed,
                                            EstimatedFees = clientStatus.EstimatedFee,
                                            NetAvailable = clientStatus.GrossAvailable.Value - clientStatus.FundsEmployed - clientStatus.EstimatedFee,
                                            LoanType = clientStatus.MasterLoanType
                                        }).FirstOrDefault();
            return clientStatusARDetail;
        }
        public IEnumerable<ClientStatusInventoryModel> GetClientStatusbyType(int clientId, int loanType)
        {
            // Same pattern as the AR query, but filtered by a sub-loan type code passed as a
            // second parameter. Each returned row becomes one model, keeping SubLoanNo and Id so
            // that rows stay distinguishable.
            var clientStatusByType = (from clientStatus in ExecuteStoredProcedure<JALRINEX_SP_GetClientStatusbyType_Result>(
                                                @"JALRINEX_SP_GetClientStatusbyType @ClientId, @LoanType", new System.Data.SqlClient.SqlParameter("@ClientId", clientId),
                                                 new System.Data.SqlClient.SqlParameter("@LoanType", loanType))
                                      select new ClientStatusInventoryModel
                                      {
                                          // Each .Value here throws InvalidOperationException when
                                          // the column is null. Because the projection is
                                          // deferred, that exception appears only when the caller
                                          // enumerates the result.
                                          GrossAmount = clientStatus.GrossAmount.Value,
                                          IneligibleAmount = clientStatus.IneligibleAmount,
                                          NetEligibleAmount = clientStatus.NetEligibleAmount.Value,
                                          xAdavanceRate = clientStatus.xAdvanceRate.Value,
                                          GrossAvailable = clientStatus.GrossAvailable.Value,
                                          FundsEmployed = clientStatus.FundsEmployed,
                                          EstimatedFees = clientStatus.EstimatedFee,
                                          NetAvailable = clientStatus.GrossAvailable.Value - clientStatus.FundsEmployed.Value - clientStatus.EstimatedFee,
                                          SubLoanNo = clientStatus.SubLoanNo,
                                          Id = clientStatus.Id
                                      });
            // The result is not materialised here, so every enumeration of it runs the projection
            // again.
            return clientStatusByType;
        }
        public ClientStatusCombinedModel GetCombinedClientStatus(int clientId)
        {
            // The AR row is required: if it is null, building the AR entry below throws a
            // NullReferenceException.
            var clientStatusAR = GetARClientStatus(clientId);
            // One query runs per sub-loan type (inventory, equipment, real estate, AR bulk and
            // other), and each result is enumerated once by the ToList below.
            var clientStatusInventory = GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.Inventory);
            var clientStatusEquipment = GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.Equipment);
            var clientStatusRealEstate = GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.RealEstate);
            var clientStatusArBulk = GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.ARBulk);
            var clientStatusOther = GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.Other);

            // Every sub-loan row is mapped to the combined shape with Id set to the client id.
            // Union removes rows only when the combined model's equality treats them as equal, so
            // identical figures may be merged into one row.
            var combinedClientStatus = clientStatusInventory.Select(inventory => new ClientStatusCombinedModel
                                       {
                                           Id = clientId,
                                           GrossCollateral = inventory.GrossAmount.Value,
                                           Ineligibles = inventory.IneligibleAmount.Value,
                                           GrossAvailable = inventory.GrossAvailable,
                                           FundsEmployed = inventory.FundsEmployed,
                                           EstimatedFees = inventory.EstimatedFees.Value,

                                       }).Union(clientStatusEquipment.Select(equipment => new ClientStatusCombinedModel
                                       {
                                           Id = clientId,
                                           GrossCollateral = equipment.GrossAmount.Value,
                                           Ineligibles = equipment.IneligibleAmount.Value,
                                           GrossAvailable = equipment.GrossAvailable,
                                           FundsEmployed = equipment.FundsEmployed,
                                           EstimatedFees = equipment.EstimatedFees.Value
                                       })).Union(clientStatusRealEstate.Select(realEstate => new ClientStatusCombinedModel
                                       {
                                           Id = clientId,
                                           GrossCollateral = realEstate.GrossAmount.Value,
                                           Ineligibles = realEstate.IneligibleAmount.Value,
                                           GrossAvailable = realEstate.GrossAvailable,
                                           FundsEmployed = realEstate.FundsEmployed,
                                           EstimatedFees = realEstate.EstimatedFees.Value
                                       })).Union(clientStatusArBulk.Select(arBulk => new ClientStatusCombinedModel
                                       {
                                           Id = clientId,
                                           GrossCollateral = arBulk.GrossAmount.Value,
                                           Ineligibles = arBulk.IneligibleAmount.Value,
                                           GrossAvailable = arBulk.GrossAvailable,
                                           FundsEmployed = arBulk.FundsEmployed,
                                           EstimatedFees = arBulk.EstimatedFees.Value
                                       })).Union(clientStatusOther.Select(other => new ClientStatusCombinedModel
                                       {
                                           Id = clientId,
                                           GrossCollateral = other.GrossAmount.Value,
                                           Ineligibles = other.IneligibleAmount.Value,
                                           GrossAvailable = other.GrossAvailable,
                                           FundsEmployed = other.FundsEmployed,
                                           EstimatedFees = other.EstimatedFees.Value
                                       })).ToList();

            // The AR figures join the list as one more row. GetValueOrDefault turns missing
            // nullable values into 0, so a missing value adds nothing to the sums instead of
            // throwing.
            combinedClientStatus.Add(new ClientStatusCombinedModel
            {
                Id = clientId,
                GrossCollateral = clientStatusAR.GrossReceivable,
                IneligibleSetAsides = clientStatusAR.IneligibleSetAsides.GetValueOrDefault(),
                Ineligibles = clientStatusAR.IneligibleInvoices.GetValueOrDefault(),
                GrossAvailable = clientStatusAR.GrossAvailable.GetValueOrDefault(),
                FundsEmployed = clientStatusAR.FundsEmployed,
                EstimatedFees = clientStatusAR.EstimatedFees.GetValueOrDefault()
            });

            // Every row carries the same Id, so the grouping yields exactly one group. The AR row
            // guarantees that group exists, so FirstOrDefault here returns a model rather than
            // null.
            var clientCompleteStatus = (from statusComp in combinedClientStatus
                                        group statusComp by statusComp.Id into compStatus
                                        select new ClientStatusCombinedModel
                                        {
                                            // Sums each figure across all rows. For example,
                                            // inventory with gross 50,000 and ineligibles 5,000,
                                            // plus AR with gross 200,000, set-asides 10,000 and
                                            // ineligibles 20,000, gives gross 250,000 and
                                            // NetCollateral 250,000 − 10,000 − 25,000 = 215,000.
                                            // Summing a nullable column skips nulls and returns 0
                                            // rather than null.
                                            GrossCollateral = compStatus.Sum(x => x.GrossCollateral),
                                            IneligibleSetAsides = compStatus.Sum(x => x.IneligibleSetAsides),
                                            Ineligibles = compStatus.Sum(x => x.Ineligibles),
                                            NetCollateral = compStatus.Sum(x => x.GrossCollateral) -
                                                compStatus.Sum(x => x.IneligibleSetAsides) - compStatus.Sum(x => x.Ineligibles),
                                            GrossAvailable = compStatus.Sum(x => x.GrossAvailable),
                                            FundsEmployed = compStatus.Sum(x => x.FundsEmployed),
                                            EstimatedFees = compStatus.Sum(x => x.EstimatedFees),
                                            NetAvailable = compStatus.Sum(x => x.GrossAvailable) - compStatus.Sum(x => x.FundsEmployed).Value -
                                            compStatus.Sum(x => x.EstimatedFees)
                                        }).FirstOrDefault();
            return clientCompleteStatus;
        }

        public DetailIneligibleModel GetDetailIneligible(int clientId)
        {
            try
            {
                // The parameter name has no @ prefix, yet it still binds to @ClientId in the
                // command text below.
                var idParameter = new System.Data.SqlClient.SqlParameter("ClientId", clientId);
                var parameters = new object[] { idParameter };
                // Only the first row the procedure returns is used, and the result is null when
                // the procedure returns no rows.
                var ineligibleDeatil = ExecuteStoredProcedure<DetailIneligibleModel>("EXEC JALRINEX_SP_GetIneligibleDetailForClient @ClientId", parameters).FirstOrDefault();
                return ineligibleDeatil;
            }
            catch (Exception ex)
            {
                // Any failure from the procedure call is passed on to the caller rather than
                // handled here.
                throw ex;
            }
        }

    }
}
