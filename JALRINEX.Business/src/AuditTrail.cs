using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class AuditTrailBusiness : IAuditTrail
    {
        /// <summary>
        /// Audit Trail Repository
        /// </summary>
        public IAuditTrailRepository Repository;
        /// <summary>
        /// Audit Header Business Call
        /// </summary>       
        public IAuditHeader AuditHeader { get; set; }
        /// <summary>
        /// User Business Call
        /// </summary>
        public IUserAuthority User { get; set; }
        /// <summary>
        /// Screen Repository Call
        /// </summary>
        public IScreenRepository ScreenRepository { get; set; }
        /// <summary>
        /// Client Detail Business Call
        /// </summary>
        public IClientDetail ClientDetail { get; set; }

        /// <summary>
        /// Audit Trail Constructor
        /// </summary>
        /// <param name="repository"></param>
        public AuditTrailBusiness(IAuditTrailRepository repository, IAuditHeader auditHeader, IUserAuthority user, IScreenRepository screenRepository
                         , IClientDetail clientDetail)
        {
            Repository = repository;
            AuditHeader = auditHeader;
            User = user;
            ScreenRepository = screenRepository;
            ClientDetail = clientDetail;
        }

        /// <summary>
        /// To Get Audit Trail List
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public IEnumerable<AuditTrailListModel> GetAuditTrailList(AuditTrailModel search)
        {
            return Repository.GetAuditTrailList(search);
        }

        /// <summary>
        /// To get Lookup for AuditTrail
        /// </summary>
        /// <returns></returns>
        public ResultModel GetLookUpsforAudiTrail()
        {
            return new ResultModel()
            {
                Lookups = { { "ScreenList", ScreenRepository.getAuditScreenLookUp(true) },
                            { "UserList", User.getUsersLookUp() },
                            {"ClientNameList",ClientDetail.GetAllClientLookup() }
                          }
            };
        }
    }
}
