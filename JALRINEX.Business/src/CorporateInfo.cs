/*
 * Saves corporate information for a client together with its trade styles, and reads them back for
 * editing. Save persists the corporate record first so its returned Id can be stamped onto each
 * trade style before the trade style list is saved through a separate repository. GetbyClientId
 * maps the corporate record, adds company type and state lookups, and fills the trade style list
 * through GetTradeStyleList when a record exists.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class CorporateInfoBusiness : BaseBusiness, ICorporateInfo
    {
        public ICorporateInfoRepository Repository { get; set; }
        public JALRINEX.Repository.ITradeStyleRepository TradeRepository { get; set; }
        public IState State { get; set; }
        public ICompanyType CompamyType { get; set; }
        public CorporateInfoBusiness(ICorporateInfoRepository repository, ITradeStyleRepository traderepository, IState state, ICompanyType compamyType)
        {
            Repository = repository;
            TradeRepository = traderepository;
            State = state;
            CompamyType = compamyType;
        }
        public ResponseModel Save(Models.CorporateInfoModel CorporateInfoModel)
        {
            JALRINEX.Models.CorporateInfo CorporateInfo = EntityMapper.Map(CorporateInfoModel);
            int CorporateId = Repository.Save(CorporateInfo);
            // The list is passed to the trade style repository even when the model carries no
            // trade styles, in which case it is empty.
            List<TradeStyle> tradeStylelist = new List<TradeStyle>();
            if (CorporateInfoModel.TradeStyleList != null)
            {
                foreach (var tradestyle in CorporateInfoModel.TradeStyleList)
                {
                    TradeStyle tradeStyle = EntityMapper.Map(tradestyle);
                    // Each trade style is linked to the corporate Id just returned by
                    // Repository.Save, which is why the corporate record must be saved first.
                    tradeStyle.CorporateId = CorporateId;
                    tradeStylelist.Add(tradeStyle);
                }
            }
            TradeRepository.Save(tradeStylelist);
            return new ResponseModel()
            {
                Id = CorporateId,
                Message = "Corporate Info " + (CorporateInfoModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }
        public ResultModel GetbyClientId(int clientId)
        {
            JALRINEX.Models.CorporateInfo CorporateInfo = Repository.GetCorporateInfoByClientId(clientId);
            ResultModel resultModel = new ResultModel() { Data = EntityMapper.Map(CorporateInfo) };
            resultModel.Lookups.Add("CompanyType", CompamyType.GetCompanyTypeListForLookup());
            resultModel.Lookups.Add("StateList", State.GetStatesForLookup());
            // Trade styles are looked up by the corporate record's own Id, not by clientId, so
            // they are loaded only when a corporate record was found.
            if (CorporateInfo != null)
            {
                resultModel.Data.TradeStyleList = GetTradeStyleList(CorporateInfo.Id);
            }
            return resultModel;
        }
        public IEnumerable<TradeStyleModel> GetTradeStyleList(int corporateId)
        {
            // Each stored trade style is mapped one by one into a new model list, keeping the
            // repository's order.
            List<TradeStyle> tradestylelist = TradeRepository.GetTradeStyleInfoList(corporateId).ToList();
            List<JALRINEX.Models.TradeStyleModel> tradeStyleList = new List<TradeStyleModel>();
            tradestylelist.ForEach(tradeStyleinfo => tradeStyleList.Add(EntityMapper.Map(tradeStyleinfo)));
            return tradeStyleList;
        }
    }
}
