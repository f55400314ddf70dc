/*
 * Declares corporate info operations: saving a model, listing trade styles by corporate info id,
 * and reading by client id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICorporateInfo
    {
        ResponseModel Save(CorporateInfoModel CorporateInfoModel);

        IEnumerable<TradeStyleModel> GetTradeStyleList(int corporateInfoId);

        ResultModel GetbyClientId(int clientId);
    }
}
