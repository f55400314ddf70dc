/*
 * Reads the data for a customer statement and the contacts it can be e-mailed to. The statement
 * data is a header with aging buckets plus the invoices listed on it. The report method opens its
 * own short-lived context and reads two result sets from one stored procedure call, while the
 * contact lookup queries the shared context set up in the constructor.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using SqlProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using JALRINEX.Common.Exceptions;
using System.Data.Entity.Core.Objects;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public class CustomerStatementRepository : EntityFrameworkRepository<CustomerDetail, int>, ICustomerStatementRepository
    {

        public DbContext Entities { get; set; }
        public CustomerStatementRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Returns null when the procedure yields no header row, because FirstOrDefault replaces
        /// the empty model created first. Invoices are attached only when both a header and at
        /// least one invoice row exist.
        /// </summary>
        public CustomerStatementModel GetCustomerStatementReportData(int customerId)
        {

            CustomerStatementModel customerStatementReport = new CustomerStatementModel();
            // This context is separate from Entities and is disposed when the block ends, so every
            // row is copied into a model inside it.
            using (JALRINEXEntities jalriNexEntities = new JALRINEXEntities())
            {
                ObjectResult<JALRINEX_SP_GetCustomerStatementReportData_Result> customerStatement = jalriNexEntities.JALRINEX_SP_GetCustomerStatementReportData(customerId);
                if (customerStatement != null)
                {
                    // Only the first header row is kept, and only Address1 is mapped into
                    // CustomerAddress.
                    customerStatementReport = customerStatement.Select(x => new CustomerStatementModel()
                    {
                        CustomerName = x.CustomerName,
                        CustomerAddress = x.Address1,
                        CustomerNumber = x.CustomerNo,
                        City = x.City,
                        State = x.State,
                        Zip = x.Zip,
                        TotalAR = x.TotalAR,
                        CurrentAR = x.Current,
                        Days_1_30 = x.Days_1_30,
                        Days_31_60 = x.Days_31_60,
                        Days_61_90 = x.Days_61_90,
                        Days_91 = x.Days_91,

                    }).FirstOrDefault();
                    // The invoice rows come from the second result set of the same call and are
                    // read after the header set; ToList copies them before the context is
                    // disposed.
                    List<JALRINEX_SP_GetCustomerStatementInvoiceData_Result> customerInvoiceStatement = customerStatement.GetNextResult<JALRINEX_SP_GetCustomerStatementInvoiceData_Result>().ToList();
                    if (customerInvoiceStatement != null && customerInvoiceStatement.Count() > 0 && customerStatementReport != null)
                    {
                        customerStatementReport.CustomerStatementInvoice = customerInvoiceStatement.Select(x => new CustomerStatementInvoiceModel()
                        {
                            ClientName = x.ClientName,
                            InvoiceAmount = x.InvoiceAmount,
                            InvoiceDate = x.InvoiceDate,
                            DueDate = x.InvoiceDueDate,
                            InvoiceNumber = x.InvoiceNumber,
                            PONumber = x.PONumber
                        }).ToList();
                    }
                }
            }
            return customerStatementReport;
        }

        /// <summary>
        /// Active contacts of the customer that take e-mail and have an address, whether stored
        /// against the customer or against one of its client relationships.
        /// </summary>
        public List<CustomerContactsEmailModel> getCustomerContactsEmails(int customerId)
        {
            // This stays an unexecuted query that is composed into the one below, so Contains runs
            // as a subquery in SQL. The cast to int? lets it be compared with CustomerClientId.
            var relationshipIds = Entities.Set<CustomerClientRelationship>().Where(r => r.CustomerId == customerId).Select(r => (int?)r.Id);
            return Entities.Set<CustomerContact>()
                .Where(x => x.IsActive && x.IsEmail && x.Email != null && x.Email != ""
                            && (x.CustomerId == customerId || relationshipIds.Contains(x.CustomerClientId)))
                .Select(x => new CustomerContactsEmailModel { ContactName = x.ContactName, Email = x.Email })
                .ToList();
        }
    }
}
