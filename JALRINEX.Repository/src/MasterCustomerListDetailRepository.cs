/*
 * Reads master customer data by two routes: stored procedures run through the inherited
 * ExecuteStoredProcedure helper, and a LINQ query over the CustomerDetail set. The constructor
 * creates one JALRINEXEntities context and assigns it both to Entities and to the base DbContext,
 * so both routes work against the same instance. The two search methods turn a
 * MasterCustomerSearchModel into the same seven SQL parameters in the same order; they differ only
 * in the procedure called and the row type returned. The aging methods pass no parameters, and
 * every method materializes its rows with ToList before returning.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class MasterCustomerListDetailRepository : EntityFrameworkRepository<MasterCustomerListModel, int>, IMasterCustomerListDetailRepository
    {
        /// <summary>
        /// Set once in the constructor; assigning a new context here later would not update the
        /// base DbContext, leaving the two routes on different contexts.
        /// </summary>
        public DbContext Entities { get; set; }

        public MasterCustomerListDetailRepository()
        {
            Entities = new JALRINEXEntities();
            // Points the base class at the same context instance that GetDBACustomerList queries
            // through Entities.
            DbContext = Entities;
        }

        /// <summary>
        /// Runs the list procedure with filters taken from the search model. An empty or null text
        /// filter is sent as an empty string, while an absent CustomerId is sent as SQL NULL.
        /// </summary>
        public IEnumerable<MasterCustomerListModel> GetMasterCustomerFilteredList(MasterCustomerSearchModel cust)
        {
            try
            {
                if (!string.IsNullOrEmpty(cust.Phone))
                {
                    // Keeps only digits and periods, so "(555) 123-4567" becomes "5551234567". The
                    // result is written back to cust.Phone, which changes the caller's model as
                    // well.
                    string numberfilter = System.Text.RegularExpressions.Regex.Replace(cust.Phone, @"[^0-9.]", "");
                    cust.Phone = numberfilter;
                }

                var IsDbaParameter = new System.Data.SqlClient.SqlParameter("IsDba", cust.IsDba);
                // CustomerId arrives as a string. Null or the literal text "null" becomes DBNull.
                // Any other value goes through Convert.ToInt32, so "42" becomes 42, while "" or
                // "abc" throws a FormatException.
                var CustomerIdParameter = (cust.CustomerId == null || cust.CustomerId == "null") ? new System.Data.SqlClient.SqlParameter("CustomerId", System.DBNull.Value) : new System.Data.SqlClient.SqlParameter("CustomerId", Convert.ToInt32(cust.CustomerId));
                // Trimming means "  Austin " is sent as "Austin". Null and empty values both
                // become "", never DBNull.
                var PhoneParameter = new System.Data.SqlClient.SqlParameter("Phone", string.IsNullOrEmpty(cust.Phone) ? "" : cust.Phone.Trim());
                var CSZParameter = new System.Data.SqlClient.SqlParameter("CSZ", string.IsNullOrEmpty(cust.CSZ) ? "" : cust.CSZ.Trim());
                var CustomerNoParameter = new System.Data.SqlClient.SqlParameter("CustomerNo", string.IsNullOrEmpty(cust.CustomerNumber) ? "" : cust.CustomerNumber.Trim());
                var RefactorNumberParameter = new System.Data.SqlClient.SqlParameter("RefactorNumber", string.IsNullOrEmpty(cust.RefactorNumber) ? "" : cust.RefactorNumber.Trim());
                var StreetAddressParameter = new System.Data.SqlClient.SqlParameter("StreetAddress", string.IsNullOrEmpty(cust.Street) ? "" : cust.Street.Trim());

                // The command text passes these values positionally to the procedure. The @ names
                // there must match the parameter names, and their order must match the procedure's
                // own parameter order.
                var parameters = new object[] { IsDbaParameter, CustomerIdParameter, PhoneParameter, CSZParameter, CustomerNoParameter, RefactorNumberParameter, StreetAddressParameter };

                // ToList reads every row here, so the caller receives a completed list rather than
                // a deferred query.
                return ExecuteStoredProcedure<MasterCustomerListModel>("JALRINEX_SP_GetMasterCustomerList @IsDba,@CustomerId,@Phone,@CSZ,@CustomerNo,@RefactorNumber,@StreetAddress", parameters).ToList();

            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Builds its parameters exactly as GetMasterCustomerFilteredList does, then calls the
        /// export procedure. A change to filter handling has to be made in both methods to keep
        /// them returning matching rows.
        /// </summary>
        public IEnumerable<MasterCustomerExportListModel> GetMasterCustomerExportList(MasterCustomerSearchModel cust)
        {
            try
            {
                if (!string.IsNullOrEmpty(cust.Phone))
                {
                    string numberfilter = System.Text.RegularExpressions.Regex.Replace(cust.Phone, @"[^0-9.]", "");
                    cust.Phone = numberfilter;
                }

                var IsDbaParameter = new System.Data.SqlClient.SqlParameter("IsDba", cust.IsDba);
                var CustomerIdParameter = (cust.CustomerId == null || cust.CustomerId == "null") ? new System.Data.SqlClient.SqlParameter("CustomerId", System.DBNull.Value) : new System.Data.SqlClient.SqlParameter("CustomerId", Convert.ToInt32(cust.CustomerId));
                var PhoneParameter = new System.Data.SqlClient.SqlParameter("Phone", string.IsNullOrEmpty(cust.Phone) ? "" : cust.Phone.Trim());
                var CSZParameter = new System.Data.SqlClient.SqlParameter("CSZ", string.IsNullOrEmpty(cust.CSZ) ? "" : cust.CSZ.Trim());
                var CustomerNoParameter = new System.Data.SqlClient.SqlParameter("CustomerNo", string.IsNullOrEmpty(cust.CustomerNumber) ? "" : cust.CustomerNumber.Trim());
                var RefactorNumberParameter = new System.Data.SqlClient.SqlParameter("RefactorNumber", string.IsNullOrEmpty(cust.RefactorNumber) ? "" : cust.RefactorNumber.Trim());
                var StreetAddressParameter = new System.Data.SqlClient.SqlParameter("StreetAddress", string.IsNullOrEmpty(cust.Street) ? "" : cust.Street.Trim());

                var parameters = new object[] { IsDbaParameter, CustomerIdParameter, PhoneParameter, CSZParameter, CustomerNoParameter, RefactorNumberParameter, StreetAddressParameter };

                return ExecuteStoredProcedure<MasterCustomerExportListModel>("JALRINEX_SP_GetMasterCustomerExport @IsDba,@CustomerId,@Phone,@CSZ,@CustomerNo,@RefactorNumber,@StreetAddress", parameters).ToList();

            }
            catch (Exception ex)
            { throw ex; }
        }

        #region Stored Procedure call in JALRINEXEntities
        public List<IXRERIASummaryBalanceAgingModel> GetIXRERIAAgingList()
        {
            try
            {
                var parameters = new object[] { };
                // The procedure takes no arguments, so an empty parameter array is passed.
                return ExecuteStoredProcedure<IXRERIASummaryBalanceAgingModel>("JALRINEX_SP_IXRERIASummaryBalanceAging", parameters).ToList();
            }
            catch (Exception ex)
            { throw ex; }
        }

        public List<AXIMAgingModel> GetAXIMAgingList()
        {
            try
            {
                var parameters = new object[] { };

                // Also a no-argument procedure; its rows are mapped onto AXIMAgingModel.
                return ExecuteStoredProcedure<AXIMAgingModel>("JALRINEX_SP_AXIM_Aging", parameters).ToList();
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion

        /// <summary>
        /// The active DBA (trade-name) records that refer to the customer, by name.
        /// </summary>
        public IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId)
        {
            // Matches rows whose ReferenceId equals customerId and that have both IsDBA and
            // IsActive set, ordered by CustomerName. A null IsClient maps to false, and an empty
            // list is returned when nothing matches.
            return Entities.Set<CustomerDetail>().Where(x => x.ReferenceId == customerId && x.IsDBA && x.IsActive)
                .OrderBy(x => x.CustomerName)
                .Select(x => new MasterCustomerNameAddressModel
                {
                    Id = x.Id,
                    ReferenceId = x.ReferenceId,
                    CustomerType = x.CustomerType,
                    CustomerName = x.CustomerName,
                    Address1 = x.Address1,
                    Address2 = x.Address2,
                    SuiteNo = x.SuiteNo,
                    Country = x.Country,
                    CountryCode = x.CountryCode,
                    Province = x.Province,
                    City = x.City,
                    State = x.State,
                    Zip = x.Zip,
                    PostalCode = x.PostalCode,
                    Phone = x.Phone,
                    IsClient = x.IsClient ?? false,
                    IsDBA = x.IsDBA,
                    IsActive = x.IsActive,
                    CreatedBy = x.CreatedBy,
                    CreatedOn = x.CreatedOn,
                    Website = x.WebSite,
                    YearEstablished = x.YearEstablished
                }).ToList();
        }
    }
}
