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
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public MasterCustomerRepository()
            : base()
        {
            Entities = new JALRINEXEntities();
            // The base class runs its queries and stored procedures through DbContext, so it must
            // point at the same context as Entities.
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
            // The query is deferred: it runs against the database only when enumerated, so the
            // context must still be alive then. The join drops every contact whose customer is
            // inactive or archived, giving an empty result rather than an error.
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
            // This cast throws if Entities has been replaced by a context of another type.
            var _context = (JALRINEXEntities)Entities;

            var param = new System.Data.SqlClient.SqlParameter("CustomerId", CustomerId);
            // ToList runs the procedure at once, so results stay usable after the context is gone.
            return this.ExecuteStoredProcedure<MasterCustomerBalancesModel>("EXEC JALRINEX_SP_GetCustomerBalances @CustomerId", param).ToList();
        }
    }
    #endregion
}
