using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class AuditHeaderBusiness : IAuditHeader
    {
        /// <summary>
        /// Audit Header Repository
        /// </summary>
        public IAuditHeaderRepository Repository;

        /// <summary>
        /// Audit Header Constructor
        /// </summary>
        /// <param name="repository"></param>
        public AuditHeaderBusiness(IAuditHeaderRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// To get Audit Header
        /// </summary>
        /// <param name="ScreenId"></param>
        /// <returns></returns>
        public IEnumerable<BaseLookup> getAuditHeaderLookUp(int ScreenId)
        {
            // The screen id is passed straight to the repository.
            return Repository.getAuditHeaderLookUp(ScreenId);
        }
    }
}
