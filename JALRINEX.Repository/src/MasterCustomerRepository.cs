/*
 * Builds the customer edit screen's data from one Entity Framework context per repository
 * instance. The constructor creates that context and also gives it to the base repository's
 * DbContext, so the LINQ queries through Entities and the base ExecuteStoredProcedure call are
 * made from the same object. GetMasterCustomerById runs a left-joined customer, credit insurance
 * and credit code query, then calls the contacts and balances methods to fill the lists in its
 * model.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository over CustomerDetail keyed by int; each instance owns its own JALRINEXEntities
    /// context, so queries from one instance share one change tracker.
    /// </summary>
    public class MasterCustomerRepository : EntityFrameworkRepository<CustomerDetail, int>, IMasterCustomerRepository
    {
        #region Properties
        /// <summary>
        /// Setting this after construction does not update the base DbContext assigned in the
        /// constructor. Any value that is not a JALRINEXEntities makes the cast in
        /// GetCustomerBalancesList throw InvalidCastException.
        /// </summary>
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public MasterCustomerRepository()
            : base()
        {
            // The context must exist before it is handed to the base below; the two references
            // then point at one instance.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Get data of Conatcts for particular CustomerId
        /// </summary>
        /// <param name="CustomerId">CustomerId to get list.</param>
        /// <returns>IEnumerable of MasterCustomerContactsModel</returns>
        public IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId)
        {
            // The query is deferred and only runs when enumerated. The inner join drops every
            // contact whose customer is inactive or archived, so such a customer yields an empty
            // sequence, not null.
            return (from cc in Entities.Set<CustomerContact>().Where(x => x.IsActive == true && x.CustomerId == CustomerId)
                    join cd in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true && x.IsArchive == false) on cc.CustomerId equals cd.Id
                    orderby cc.ContactName
                    select new MasterCustomerContactsModel
                    {
                        Id = cc.Id,
                        CustomerId = cc.CustomerId,
                        CustomerName = cd.CustomerName,
                        ContactName = cc.ContactName,
                        ContactTitle = cc.ContactTitle,
                        Email = cc.Email,
                        Phone = cc.Phone,
                        Fax = cc.Fax,
                        Ext = cc.Ext
                    });
        }

        /// <summary>
        /// Get data of Balances for particular CustomerId
        /// </summary>
        /// <param name="CustomerId">CustomerId to get list.</param>
        /// <returns>IEnumerable of MasterCustomerBalancesModel</returns>
        public List<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId)
        {
            var _context = (JALRINEXEntities)Entities;

            // The parameter name matches the @CustomerId placeholder in the EXEC text.
            var param = new System.Data.SqlClient.SqlParameter("CustomerId", CustomerId);
            // ToList reads the whole procedure result here, so callers get a materialised list
            // rather than a deferred query.
            return this.ExecuteStoredProcedure<MasterCustomerBalancesModel>("EXEC JALRINEX_SP_GetCustomerBalances @CustomerId", param).ToList();
        }

        /// <summary>
        /// The customer's edit screen: header and name/address from the customer record, credit
        /// figures from its credit insurance (line type named by the credit code), the ids of its
        /// active client relationships, its contacts and its balances. Null for an unknown id.
        /// </summary>
        public MasterCustomerEditModel GetMasterCustomerById(int CustomerId)
        {
            // Both joins are left joins, so a customer with no credit insurance row still yields
            // one row, with credit and LineTypeName null. LineType is compared with the Id cast to
            // int?, so nullable and non-nullable keys can be joined. If several credit rows exist,
            // FirstOrDefault takes one with no ordering, so which one is not defined.
            var row = (from customer in Entities.Set<CustomerDetail>().Where(x => x.Id == CustomerId)
                       join credit in Entities.Set<CustomerCreditInsurance>() on customer.Id equals credit.CustomerId into credits
                       from credit in credits.DefaultIfEmpty()
                       join code in Entities.Set<CreditCode>() on credit.LineType equals (int?)code.Id into codes
                       from code in codes.DefaultIfEmpty()
                       select new { customer, credit, LineTypeName = code.CreditCodeName }).FirstOrDefault();
            // Null only when no CustomerDetail has this id; unlike the contacts query, inactive or
            // archived customers are still returned.
            if (row == null)
            {
                return null;
            }

            var customerRow = row.customer;
            var model = new MasterCustomerEditModel
            {
                CustomerId = customerRow.Id,
                CustomerType = customerRow.CustomerType,
                CustomerTypeName = customerRow.CustomerType == (int)GlobalEnums.CustomerType.Domestic ? "Domestic" : "International",
                CustomerNumber = customerRow.CustomerNo,
                CustomerName = customerRow.CustomerName,
                Website = customerRow.WebSite,
                YearEstablished = customerRow.YearEstablished,
                DateEstablished = customerRow.YearEstablished,
                ClientRelationshipIds = Entities.Set<CustomerClientRelationship>().Where(x => x.CustomerId == CustomerId && x.IsActive).Select(x => x.Id).ToList(),
                MasterCustomerContactsList = GetCustomerContactsList(CustomerId).ToList(),
                MasterCustomerBalancesList = GetCustomerBalancesList(CustomerId)
            };
            // Without a credit insurance row, every credit field keeps its default value.
            if (row.credit != null)
            {
                model.Refactored = row.credit.Refactored;
                model.CreditInsured = row.credit.CreditInsured;
                model.LineType = row.credit.LineType;
                model.LineTypeName = row.LineTypeName;
                model.RefactoredCustomerNo = row.credit.RefactoredCustomerNo;
                // A null limit becomes 0, so a missing limit and a zero limit look the same in the
                // model (for example, ApprovedLimit null gives 0).
                model.ApprovedLimit = row.credit.ApprovedLimit ?? 0;
                model.CreditInsuranceLimit = row.credit.CreditInsuranceLimit ?? 0;
                model.InternalCreditLimit = row.credit.InternalCreditLimit ?? 0;
                model.CreditRating = row.credit.CreditRating;
                model.Surcharge = row.credit.Surcharge;
                model.DUNSNumber = row.credit.DUNSNumber;
                model.StockSymbol = row.credit.StockSymbol;
            }
            // This block must stay after the credit block because it copies
            // model.RefactoredCustomerNo, which only that block sets. The same value goes into
            // OldRefactoredCustomerNo, keeping the stored number next to the editable one. A null
            // IsClient becomes false.
            model.MasterCustomerNameAndAddressEntry = new MasterCustomerNameAddressModel
            {
                Id = customerRow.Id,
                ReferenceId = customerRow.ReferenceId,
                CustomerType = customerRow.CustomerType,
                RefactoredCustomerNo = model.RefactoredCustomerNo,
                OldRefactoredCustomerNo = model.RefactoredCustomerNo,
                CustomerName = customerRow.CustomerName,
                Address1 = customerRow.Address1,
                Address2 = customerRow.Address2,
                SuiteNo = customerRow.SuiteNo,
                Country = customerRow.Country,
                CountryCode = customerRow.CountryCode,
                Province = customerRow.Province,
                City = customerRow.City,
                State = customerRow.State,
                Zip = customerRow.Zip,
                PostalCode = customerRow.PostalCode,
                Phone = customerRow.Phone,
                IsClient = customerRow.IsClient ?? false,
                IsDBA = customerRow.IsDBA,
                IsActive = customerRow.IsActive,
                Website = customerRow.WebSite,
                YearEstablished = customerRow.YearEstablished
            };
            return model;
        }
    }
    #endregion
}
