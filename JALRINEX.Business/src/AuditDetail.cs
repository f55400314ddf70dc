using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class AuditDetailBusiness : IAuditDetail
    {
        /// <summary>
        /// Audit Detail Repository
        /// </summary>
        public IAuditDetailRepository Repository;

        /// <summary>
        /// Audit Detail Constructor
        /// </summary>
        /// <param name="repository"></param>
        public AuditDetailBusiness(IAuditDetailRepository repository)
        {
            Repository = repository;
        }
        /// <summary>
        /// To Get Audit Dtetail
        /// </summary>
        /// <param name="auditheardId"></param>
        /// <returns></returns>
        public IEnumerable<BaseLookup> getAuditDetailLookUp(int auditheardId)
        {
            // The header id is passed straight to the repository.
            return Repository.getAuditDetailLookUp(auditheardId);
        }
    }
}
