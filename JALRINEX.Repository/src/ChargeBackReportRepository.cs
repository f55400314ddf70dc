/*
 * Reads charge-back data for reports from one JALRINEXEntities context, built in the constructor,
 * through Entity Framework queries and one stored procedure. Invoices are joined to their
 * charge-back, its maintenance record and the customer. They are kept only when the maintenance
 * type matches one of the two type ids held in fields. Optional filters are added to the deferred
 * query one at a time. Rows are ordered in the database, then mapped in memory to set display
 * strings and enum values. The per-customer totals are built from the invoice-level query.
 */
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
    public class ChargeBackReportRepository : EntityFrameworkRepository<Invoice, int>, IChargeBackReportRepository
    {
        public DbContext Entities { get; set; }
        /// <summary>
        /// Maintenance type id for dilutive charge-backs. Both invoice queries keep only rows whose
        /// MaintenanceTypeId equals this or the non-dilutive id below, so any other type is left
        /// out.
        /// </summary>
        int Dilutivechargeback = 4;
        int NonDilutivechargeback = 5;
        /// <summary>
        /// Workflow rule an assignment must have before its invoices appear in
        /// GetChargeBackFilteredInvoiceList.
        /// </summary>
        int assignmentapprovedId = Convert.ToInt32(GlobalEnums.WorkFlowRule.AssignmentApproved);
        public ChargeBackReportRepository()
        {
            Entities = new JALRINEXEntities();
            // The same context instance is also given to the inherited DbContext property, so the
            // inherited members and the queries here share it.
            DbContext = Entities;
        }
        /// <summary>
        /// Returns the active customers linked to the client through an active relationship row, as
        /// text/value pairs sorted by trimmed name.
        /// </summary>
        public IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId)
        {
            // A customer with several active relationship rows for the client would appear more
            // than once. Distinct and the later GroupBy on the same Id and name both remove those
            // repeats.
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

            // SqlFunctions.StringConvert runs in SQL Server as STR, which right-pads to a width of
            // 10 by default. For example, id 42 becomes "        42" and Trim makes it "42". The
            // result is still a query and runs only when the caller enumerates it.
            return result.GroupBy(t => new { Id = t.Id, CustomerName = t.CustomerName })
                        .Select(g => new BaseLookup { text = g.Key.CustomerName.Trim(), value = SqlFunctions.StringConvert((decimal?)g.Key.Id).Trim() }).OrderBy(x => x.text);
        }

        public IEnumerable<ChargeBackReportModel> GetChargeBackReportList(ChargeBackReportModel chargebackmodel)
        {
            try
            {
                var DateOFG = new SqlParameter("DATE", DateTimeOffset.Now);
                return ExecuteStoredProcedure<ChargeBackReportModel>("EXEC [JALRINEX_SP_GetChargeBackReportMonthly] @DATE", DateOFG).ToList();

            }
            catch (Exception)
            {
                // Rethrows the same exception with its original stack trace, so the catch adds no
                // handling.
                throw;
            }
        }

        /// <summary>
        /// Charged-back invoices of the client (and customer, when one is chosen) whose charge-back
        /// date falls in CB_FromDate..CB_ToDate (the whole To day), totalled per customer.
        /// </summary>
        public IEnumerable<ChargeBackReportModelGrid1> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel chargebacksearch)
        {
            // Grouping runs in memory on the already materialised invoice list, and a null
            // GrossAmount counts as 0. For example, amounts 100, null and 50 total 150.
            return GetChargeBackFilteredInvoiceList(chargebacksearch)
                .GroupBy(x => new { x.CustomerId, x.CustomerName })
                .Select(g => new ChargeBackReportModelGrid1 { CustomerId = g.Key.CustomerId, CustomerName = g.Key.CustomerName, TotalAmount = g.Sum(x => x.GrossAmount ?? 0) })
                .OrderBy(x => x.CustomerName).ToList();
        }

        /// <summary>
        /// The invoice rows behind GetChargeBackFilteredCustomerList: active invoices of approved
        /// assignments, charged back through an active dilutive or non-dilutive charge-back
        /// maintenance, with its reason code, type, transaction number and notes.
        /// </summary>
        public IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel chargebacksearch)
        {
            var fromDate = chargebacksearch.CB_FromDate;
            // Adding one day and comparing with < takes in the whole To day. For example, From 1
            // Mar and To 31 Mar (midnight) give ChargeBackDate >= 1 Mar 00:00 and < 1 Apr 00:00.
            var toDate = chargebacksearch.CB_ToDate.AddDays(1);
            // Inner joins drop any invoice without an assignment, charge-back, maintenance row or
            // customer. The reason code is a left join, so a charge-back with no code still
            // appears, with a null ReasonCode display.
            var rows = from invoice in Entities.Set<Invoice>().AsNoTracking()
                       join assignment in Entities.Set<Assignment>().AsNoTracking() on invoice.AssignmentId equals (int?)assignment.Id
                       join chargeBack in Entities.Set<ClientChargeBack>().AsNoTracking() on invoice.ChargeBackId equals (int?)chargeBack.Id
                       join maintenance in Entities.Set<ClientMaintenance>().AsNoTracking() on chargeBack.MaintenanceId equals (int?)maintenance.Id
                       join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                       join code in Entities.Set<ChargeBackCodes>().AsNoTracking() on chargeBack.ChargeBackCodeId equals (int?)code.Id into codes
                       from code in codes.DefaultIfEmpty()
                       where invoice.IsActive && invoice.IsChargeBack && chargeBack.IsActive && maintenance.IsActive
                             && (maintenance.MaintenanceTypeId == Dilutivechargeback || maintenance.MaintenanceTypeId == NonDilutivechargeback)
                             && assignment.WorkFlowRuleId == assignmentapprovedId && assignment.ClientId == chargebacksearch.ClientId
                             && invoice.ChargeBackDate >= fromDate && invoice.ChargeBackDate < toDate
                       select new { invoice, chargeBack, maintenance, customer, ReasonCode = code.ChargeBackCode };
            // A CustomerId of 0 or less leaves every customer of the client in the result.
            if (chargebacksearch.CustomerId > 0)
            {
                rows = rows.Where(x => x.invoice.CustomerId == chargebacksearch.CustomerId);
            }

            // Sorting by customer name, then charge-back date, happens in SQL. AsEnumerable moves
            // the select into memory, where the display ternaries run as C#, a null
            // ChargeBackCodeId becomes 0, and ToList runs the query once.
            return rows.OrderBy(x => x.customer.CustomerName).ThenBy(x => x.invoice.ChargeBackDate).AsEnumerable()
                .Select(x => new ChargeBackReportModelGrid2
                {
                    CustomerId = x.customer.Id,
                    CustomerName = x.customer.CustomerName,
                    InvoiceNo = x.invoice.InvoiceNo,
                    PONumber = x.invoice.PONumber,
                    InvoiceId = x.invoice.Id,
                    AssignmentId = x.invoice.AssignmentId,
                    InvoiceDate = x.invoice.InvoiceDate,
                    ChargeBackDate = x.invoice.ChargeBackDate,
                    GrossAmount = x.invoice.GrossAmount,
                    ChargeBackReasonCode = x.chargeBack.ChargeBackCodeId ?? 0,
                    ChargeBackReasonCodeDisplay = x.ReasonCode,
                    Dilutive = x.maintenance.MaintenanceTypeId == Dilutivechargeback ? (int)GlobalEnums.ChargeBackType.Dilutive : (int)GlobalEnums.ChargeBackType.NonDilutive,
                    DilutiveDisplay = x.maintenance.MaintenanceTypeId == Dilutivechargeback ? "Dilutive" : "Non-Dilutive",
                    TransactionNo = x.maintenance.TransactionNo,
                    Notes = x.chargeBack.Notes,
                    NotesString = x.chargeBack.Notes == null ? "" : "View Notes"
                }).ToList();
        }

        /// <summary>
        /// Charge-back report rows: charged-back active invoices with charge-back dates in
        /// StartDate..EndDate (the whole End day; an empty end is open), narrowed by client (0 = all), customer (null,
        /// "null" or "0" = all), type (Dilutive/NonDilutive, 0 = all) and the client's account
        /// executive (0 = all).
        /// </summary>
        public IEnumerable<ChargeBackListModel> getChargeBackFilteredData(ChargeBackSearchModel search)
        {
            // The client comes from the maintenance's ClientId. Setup, executive and user are left
            // joins, so a client with no setup still appears with a null executive. A client with
            // several setup rows repeats each invoice once per row.
            var rows = from invoice in Entities.Set<Invoice>().AsNoTracking()
                       join chargeBack in Entities.Set<ClientChargeBack>().AsNoTracking() on invoice.ChargeBackId equals (int?)chargeBack.Id
                       join maintenance in Entities.Set<ClientMaintenance>().AsNoTracking() on chargeBack.MaintenanceId equals (int?)maintenance.Id
                       join client in Entities.Set<ClientDetail>().AsNoTracking() on maintenance.ClientId equals (int?)client.Id
                       join customer in Entities.Set<CustomerDetail>().AsNoTracking() on invoice.CustomerId equals customer.Id
                       join setup in Entities.Set<MasterClientSetup>().AsNoTracking() on client.Id equals setup.ClientId into setups
                       from setup in setups.DefaultIfEmpty()
                       join executive in Entities.Set<AccountExecutive>().AsNoTracking() on setup.AccExecutive equals (int?)executive.Id into executives
                       from executive in executives.DefaultIfEmpty()
                       join user in Entities.Set<User>().AsNoTracking() on executive.UserId equals user.Id into users
                       from user in users.DefaultIfEmpty()
                       where invoice.IsActive && invoice.IsChargeBack && chargeBack.IsActive && maintenance.IsActive
                             && (maintenance.MaintenanceTypeId == Dilutivechargeback || maintenance.MaintenanceTypeId == NonDilutivechargeback)
                       select new { invoice, chargeBack, maintenance, client, customer, AccountExecutiveId = setup.AccExecutive, AccountExecutiveName = user.Name };
            // Each filter given adds another Where to the deferred query, so all of them combine
            // with AND. A missing StartDate or EndDate leaves that side of the range open.
            if (search.StartDate.HasValue)
            {
                var startDate = search.StartDate.Value;
                rows = rows.Where(x => x.invoice.ChargeBackDate >= startDate);
            }
            if (search.EndDate.HasValue)
            {
                // Same exclusive next-day upper bound as above, so charge-backs at any time on the
                // End day are included.
                var endDate = search.EndDate.Value.AddDays(1);
                rows = rows.Where(x => x.invoice.ChargeBackDate < endDate);
            }
            if (search.ClientId > 0)
            {
                rows = rows.Where(x => x.client.Id == search.ClientId);
            }
            // CustomerId arrives as a string. Null, empty, "null" and "0" mean all customers. Any
            // other value goes through Convert.ToInt32, which throws FormatException if it is not
            // an integer.
            if (!string.IsNullOrEmpty(search.CustomerId) && search.CustomerId != "null" && search.CustomerId != "0")
            {
                var customerId = Convert.ToInt32(search.CustomerId);
                rows = rows.Where(x => x.customer.Id == customerId);
            }
            if (search.Type > 0)
            {
                // A Type equal to the Dilutive enum value selects the dilutive maintenance id, and
                // any other positive Type selects the non-dilutive id.
                var maintenanceType = search.Type == (int)GlobalEnums.ChargeBackType.Dilutive ? Dilutivechargeback : NonDilutivechargeback;
                rows = rows.Where(x => x.maintenance.MaintenanceTypeId == maintenanceType);
            }
            if (search.AccountExecutive > 0)
            {
                // A client with no setup row has a null AccountExecutiveId, so its rows drop out
                // whenever an executive filter is set.
                rows = rows.Where(x => x.AccountExecutiveId == search.AccountExecutive);
            }

            // Rows are ordered by client company name, then charge-back date, in SQL before the
            // in-memory mapping. A null AccountExecutiveId is reported as 0.
            return rows.OrderBy(x => x.client.CompanyName).ThenBy(x => x.invoice.ChargeBackDate).AsEnumerable()
                .Select(x => new ChargeBackListModel
                {
                    ClientId = x.client.Id,
                    CustomerId = x.customer.Id,
                    ChargeBackDate = x.invoice.ChargeBackDate,
                    ClientName = x.client.CompanyName,
                    CustomerName = x.customer.CustomerName,
                    InvoiceNo = x.invoice.InvoiceNo,
                    InvoiceAmount = x.invoice.GrossAmount,
                    ChargeBackAmount = x.invoice.InvoiceAmount,
                    TypeId = x.maintenance.MaintenanceTypeId == Dilutivechargeback ? (int)GlobalEnums.ChargeBackType.Dilutive : (int)GlobalEnums.ChargeBackType.NonDilutive,
                    Type = x.maintenance.MaintenanceTypeId == Dilutivechargeback ? "Dilutive" : "Non-Dilutive",
                    Notes = x.chargeBack.Notes,
                    NotesString = x.chargeBack.Notes == null ? "" : "View Notes",
                    AccountExecutive = x.AccountExecutiveName,
                    AccountExecutiveId = x.AccountExecutiveId ?? 0
                }).ToList();
        }
    }
}
