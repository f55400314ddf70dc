/*
 * Runs the customer aging queries by turning a CustomerAgingModel search into seven SQL parameters
 * and executing one of four stored procedures: detail, clients, invoices or export. Each public
 * method builds its parameters the same way and differs only in the procedure it calls, so the
 * filter values are normalized identically across all four results. Execution goes through the
 * inherited ExecuteStoredProcedure on the context created in the constructor.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Common;
using System.Data.Entity;
using AutoMapper;
using SqlProvider;
using JALRINEX.Common.Exceptions;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Invoice is the base repository's entity type, but the methods here return
    /// CustomerAgingListModel rows shaped by the stored procedures rather than Invoice entities.
    /// </summary>
    public class CustomerAgingRepository : EntityFrameworkRepository<Invoice, int>, ICustomerAgingRepository
    {
        /// <summary>
        /// After the constructor runs, this holds the same context instance as the inherited
        /// DbContext; assigning it again later does not change DbContext.
        /// </summary>
        public DbContext Entities
        {
            get;
            set;
        }

        /// <summary>
        /// Creates one JALRINEXEntities context and assigns it to both Entities and the inherited
        /// DbContext, so queries through either one share it.
        /// </summary>
        public CustomerAgingRepository() {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Returns the detail rows of the aging report for the search filters; the parameter
        /// mapping here is repeated unchanged in the three methods below.
        /// </summary>
        public IEnumerable<CustomerAgingListModel> getCustomerAgingDetail(CustomerAgingModel customerAgingSearch)
        {
            try
            {
              
                // CustomerId arrives as text. Null or the literal "null" becomes SQL NULL;
                // otherwise it is parsed, so "42" gives 42, and text that is not a whole number,
                // such as "" or "abc", throws a FormatException from Convert.ToInt32.
                SqlParameter _CustomerId = customerAgingSearch.CustomerId == null || customerAgingSearch.CustomerId == "null" ? new SqlParameter("CustomerId", System.DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(customerAgingSearch.CustomerId));
                // SurchargeCustomerId, and RecourseId below, are passed as they are, without the
                // null checks applied to the other filters.
                SqlParameter _SurchargeCustomerId = new SqlParameter("SurchargeCustomerId", customerAgingSearch.SurchargeCustomerId);

                // A missing as-of date is sent as an empty string rather than SQL NULL, unlike
                // CustomerId, so the procedure receives "" when no date is given.
                SqlParameter _AsofDate = customerAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", customerAgingSearch.AsofDate);

                // Null invoice and PO numbers become empty strings, so these two parameters always
                // carry a value.
                SqlParameter _InvoiceNo = new SqlParameter("InvoiceNo", customerAgingSearch.InvoiceNo == null ? "" : customerAgingSearch.InvoiceNo);

                SqlParameter _PONumber = new SqlParameter("PONumber", customerAgingSearch.PONumber == null ? "" : customerAgingSearch.PONumber);

                // A PastDue of "0" is handled the same as a missing value: both send an empty
                // string, so a zero never reaches the procedure.
                SqlParameter _PastDue = customerAgingSearch.PastDue == null || customerAgingSearch.PastDue == "0" ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", customerAgingSearch.PastDue);

                SqlParameter _IsRecourse = new SqlParameter("IsRecourse", customerAgingSearch.RecourseId);

                // SqlClient binds these parameters by name, so the array order does not matter.
                // The EXEC text passes them positionally, though, so its order must match the
                // procedure's declared parameter order.
                object[] _params = { _CustomerId, _SurchargeCustomerId, _AsofDate, _InvoiceNo, _PONumber, _PastDue , _IsRecourse};

                return ExecuteStoredProcedure<CustomerAgingListModel>("EXEC [JALRINEX_SP_GetCustomerAgingDetail] @CustomerId,@SurchargeCustomerId,@AsofDate,@InvoiceNo,@PONumber,@PastDue,@IsRecourse ", _params);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uses the same filters as the detail query, sent to the clients procedure.
        /// </summary>
        public IEnumerable<CustomerAgingListModel> getCustomerAgingClients(CustomerAgingModel customerAgingSearch)
        {
            try
            {

                SqlParameter _CustomerId = customerAgingSearch.CustomerId == null || customerAgingSearch.CustomerId == "null" ? new SqlParameter("CustomerId", System.DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(customerAgingSearch.CustomerId));
                SqlParameter _SurchargeCustomerId = new SqlParameter("SurchargeCustomerId", customerAgingSearch.SurchargeCustomerId);
                
                SqlParameter _AsofDate = customerAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", customerAgingSearch.AsofDate);

                SqlParameter _InvoiceNo = new SqlParameter("InvoiceNo", customerAgingSearch.InvoiceNo == null ? "" : customerAgingSearch.InvoiceNo);

                SqlParameter _PONumber = new SqlParameter("PONumber", customerAgingSearch.PONumber == null ? "" : customerAgingSearch.PONumber);

                SqlParameter _PastDue = customerAgingSearch.PastDue == null || customerAgingSearch.PastDue == "0" ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", customerAgingSearch.PastDue);

                SqlParameter _IsRecourse = new SqlParameter("IsRecourse", customerAgingSearch.RecourseId);

                object[] _params = { _CustomerId, _SurchargeCustomerId, _AsofDate, _InvoiceNo, _PONumber, _PastDue ,_IsRecourse};

                return ExecuteStoredProcedure<CustomerAgingListModel>("EXEC [JALRINEX_SP_GetCustomerAgingClients] @CustomerId,@SurchargeCustomerId,@AsofDate,@InvoiceNo,@PONumber,@PastDue,@IsRecourse", _params);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uses the same filters, sent to the invoices procedure.
        /// </summary>
        public IEnumerable<CustomerAgingListModel> getCustomerAgingInvoices(CustomerAgingModel customerAgingSearch)
        {
            try
            {

                SqlParameter _CustomerId = customerAgingSearch.CustomerId == null || customerAgingSearch.CustomerId == "null" ? new SqlParameter("CustomerId", System.DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(customerAgingSearch.CustomerId));

                SqlParameter _SurchargeCustomerId = new SqlParameter("SurchargeCustomerId", customerAgingSearch.SurchargeCustomerId);

                SqlParameter _AsofDate = customerAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", customerAgingSearch.AsofDate);

                SqlParameter _InvoiceNo = new SqlParameter("InvoiceNo", customerAgingSearch.InvoiceNo == null ? "" : customerAgingSearch.InvoiceNo);

                SqlParameter _PONumber = new SqlParameter("PONumber", customerAgingSearch.PONumber == null ? "" : customerAgingSearch.PONumber);

                SqlParameter _PastDue = customerAgingSearch.PastDue == null || customerAgingSearch.PastDue == "0" ? new SqlParameter("PastDue","") : new SqlParameter("PastDue", customerAgingSearch.PastDue);

                SqlParameter _IsRecourse = new SqlParameter("IsRecourse", customerAgingSearch.RecourseId);

                object[] _params = { _CustomerId, _SurchargeCustomerId, _AsofDate, _InvoiceNo, _PONumber, _PastDue,_IsRecourse  };

                return ExecuteStoredProcedure<CustomerAgingListModel>("EXEC [JALRINEX_SP_GetCustomerAgingInvoices] @CustomerId,@SurchargeCustomerId,@AsofDate,@InvoiceNo,@PONumber,@PastDue,@IsRecourse", _params);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uses the same filters, sent to the export procedure; the row type is still
        /// CustomerAgingListModel.
        /// </summary>
        public IEnumerable<CustomerAgingListModel> getCustomerAgingExportData(CustomerAgingModel customerAgingSearch)
        {
            try
            {

                SqlParameter _CustomerId = customerAgingSearch.CustomerId == null || customerAgingSearch.CustomerId == "null" ? new SqlParameter("CustomerId", System.DBNull.Value) : new SqlParameter("CustomerId", Convert.ToInt32(customerAgingSearch.CustomerId));

                SqlParameter _SurchargeCustomerId = new SqlParameter("SurchargeCustomerId", customerAgingSearch.SurchargeCustomerId);

                SqlParameter _AsofDate = customerAgingSearch.AsofDate == null ? new SqlParameter("AsofDate", "") : new SqlParameter("AsofDate", customerAgingSearch.AsofDate);

                SqlParameter _InvoiceNo = new SqlParameter("InvoiceNo", customerAgingSearch.InvoiceNo == null ? "" : customerAgingSearch.InvoiceNo);

                SqlParameter _PONumber = new SqlParameter("PONumber", customerAgingSearch.PONumber == null ? "" : customerAgingSearch.PONumber);

                SqlParameter _PastDue = customerAgingSearch.PastDue == null || customerAgingSearch.PastDue == "0" ? new SqlParameter("PastDue", "") : new SqlParameter("PastDue", customerAgingSearch.PastDue);

                SqlParameter _IsRecourse = new SqlParameter("IsRecourse", customerAgingSearch.RecourseId);

                object[] _params = { _CustomerId, _SurchargeCustomerId,_AsofDate, _InvoiceNo,  _PONumber, _PastDue, _IsRecourse};

                return ExecuteStoredProcedure<CustomerAgingListModel>("EXEC [JALRINEX_SP_GetCustomerAgingForExport] @CustomerId,@SurchargeCustomerId,@AsofDate,@InvoiceNo,@PONumber,@PastDue,@IsRecourse", _params);
            }
            catch (Exception e)
            {
                throw e;
            }
        }



    }
}
