/*
 * Lists the trade styles of a corporate record and saves a batch of them in one unit of work, with
 * a context created per instance and shared with the base repository so tracking stays consistent.
 */
#region

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

#endregion

namespace JALRINEX.Repository
{
    public class TradeStyleRepository : EntityFrameworkRepository<TradeStyle, int>, ITradeStyleRepository
    {
        public DbContext Entities { get; set; }

        public TradeStyleRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Gets TradeStyle Information List based On corporate
        /// </summary>
        public IEnumerable<TradeStyle> GetTradeStyleInfoList(int corporateInfoId)
        {
            // No active flag is checked, so all trade styles of the corporate record come back, as
            // a deferred query.
            return Entities.Set<TradeStyle>().Where(x => x.CorporateId == corporateInfoId);
        }

        /// <summary>
        /// Save TradeStyle to Database
        /// </summary>
        /// <param name="tradeStyleList">TradeStyle Object</param>        
        public void Save(IEnumerable<TradeStyle> tradeStyleList)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var item in tradeStyleList)
                {
                    // Items with an Id above zero are updated and the rest inserted, then all are
                    // committed together by the single SaveChanges after the loop.
                    if (item.Id > 0)
                        Update(item, true);
                    else
                        Create(item);
                }
                unitOfWork.SaveChanges();
            }
        }
    }
}
