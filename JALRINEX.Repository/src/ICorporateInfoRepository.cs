/*
 * Declares saving of CorporateInfo records with an int result and retrieval of one record per
 * client id.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICorporateInfoRepository : IRepository<CorporateInfo, int>
    {
        int Save(CorporateInfo corporateInfo);
        CorporateInfo GetCorporateInfoByClientId(int clientId);
    }
}
