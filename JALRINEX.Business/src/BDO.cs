/*
 * Manages BDO records through IBDORepository. Save rejects a duplicate that the repository
 * reports. Otherwise it maps the incoming model to an entity stamped with the current time and
 * stores it. The read methods pass repository results through, and the per-source read is reshaped
 * into sorted, active value/text lookups.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;

#endregion

namespace JALRINEX.Business
{
    public class BDOBusiness : BaseBusiness, IBDO
    {
        private IBDORepository Repository { get; set; }

        public BDOBusiness(IBDORepository repository)
        {
            Repository = repository;
        }

        public ResponseModel Save(BDOModel BDO)
        {
            // A true result stops the save before any mapping and returns a Failed status with Id
            // 0.
            if (Repository.GetBODbyName(BDO.Id, BDO.SourceId, BDO.BDOName))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.BDOExists, Status = (int)GlobalEnums.TransactionStatus.Failed };
            }
            // This builds a local AutoMapper configuration for this save.
            var config = new MapperConfiguration(x =>
            {
                x.CreateMap<BDOModel, Models.BDO>()
                    .ForMember(y => y.CreatedOn, y => y.UseValue(System.DateTimeOffset.Now));
            });

            // AutoMapper copies every member except CreatedOn by matching names into a fresh
            // entity.
            var bdo = config.CreateMapper().Map<BDOModel, Models.BDO>(BDO, new Models.BDO());
            Repository.Save(bdo);

            // Id echoes the incoming Id, so a new record reports 0 and reads Saved, while any
            // nonzero Id reads Updated.
            return new ResponseModel() { Id = BDO.Id, Message = "BDO " + (BDO.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = (int)GlobalEnums.TransactionStatus.Success };
        }

        public IEnumerable<BDOModel> GetBDOList()
        {
            return Repository.GetBDOList().ToList();
        }

        public IEnumerable<BaseLookup> GetBDObySourceId(int sourceId)
        {
            // This query is deferred, so filtering and sorting run when the caller enumerates.
            // Each lookup pairs the Id as text with the name and is ordered by name.
            return Repository.GetBDObySourceId(sourceId).Where(rep => rep.IsActive.Equals(1)).Select(BDO => new BaseLookup
            {
                value = BDO.Id.ToString(),
                text = BDO.BDOName
            }).OrderBy(x => x.text);
        }

        public IEnumerable<BDOModel> GetBDOListGrid(GridParameters gridparam)
        {
            try
            {
                return Repository.GetBDOListGrid(gridparam);
            }
            catch (System.Exception)
            {
                throw;
            }
            
        }
    }
}
