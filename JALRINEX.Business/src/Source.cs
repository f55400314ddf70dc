/*
 * Saves source records and returns them as full lists or as active lookup pairs through
 * ISourceRepository. Save refuses when the repository's Id-and-name check is true; otherwise it
 * maps Name into the entity's SourceName and stores it.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class SourceBusiness : BaseBusiness, ISource
    {
        public ISourceRepository Repository { get; set; }

        public SourceBusiness(ISourceRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(SourceModel source)
        {

            // When true, Status 0 with SourceExists is returned and nothing is written.
            if (this.Repository.GetSourceByName(source.Id, source.Name))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.SourceExists,
                    Status = 0
                };
            }

            // CreatedOn is reset to now on every save, updates included, and IsActive becomes 1 or
            // 0.
            var masterSource = new Models.Source()
            {
                SourceName = source.Name,
                Id = source.Id,
                CreatedBy = source.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = source.IsActive ? 1 : 0,
            };

            this.Repository.Save(masterSource);
            // Id echoes the input, so a new source answers with 0.
            return new ResponseModel
            {
                Id = source.Id,
                Message = "Source Name " + (source.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<SourceModel> GetSourceList()
        {
            return this.Repository.GetSourceList().Select(source => new SourceModel
            {
                Id = source.Id,
                Name = source.SourceName
            }).ToList();
        }

        public IEnumerable<BaseLookup> GetSourceListForLookup()
        {
            // Keeps rows whose IsActive is exactly 1, in repository order, and materialises them
            // with ToList.
            return this.Repository.GetSourceList().Where(rep => rep.IsActive.Equals(1)).Select(source => new BaseLookup
            {
                value = source.Id.ToString(),
                text = source.SourceName,
            }).ToList();
        }
    }
}
