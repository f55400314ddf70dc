/*
 * Saves a batch of trade styles and lists the trade styles of one corporate info id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ITradeStyleRepository
    {
        void Save(IEnumerable<TradeStyle> tradeStyleList);

        IEnumerable<TradeStyle> GetTradeStyleInfoList(int corporateInfoId);
    }
}
