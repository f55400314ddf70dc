/*
 * Saves industry records and reads them back as grid rows or lookup pairs through
 * IIndustryRepository. Save refuses when the repository's Id-and-name check reports a match;
 * otherwise it maps the model's Name into the entity's IndustryType and stores it.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class IndustryBusiness : BaseBusiness, IIndustry
    {
        public IIndustryRepository Repository { get; set; }

        public IndustryBusiness(IIndustryRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(Models.IndustryModel industry)
        {
            // A true result returns Status 0 with IndustryExists, and nothing is written.
            if (this.Repository.GetIndustryByName(industry.Id, industry.Name))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.IndustryExists,
                    Status = 0
                };
            }
            var indus = new Models.Industry()
            {
                IndustryType = industry.Name,
                Id = industry.Id,
                CreatedBy = industry.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now,
                IsActive = industry.IsActive ? 1 : 0,
            };

            this.Repository.Save(indus);
            // Id echoes the input, so a new record comes back with 0.
            return new ResponseModel
            {
                Id = industry.Id,
                Message = "Industry Type " + (industry.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<IndustryModel> GetIndustryList()
        {
            // ActiveText is "true" for any positive IsActive. With IsActive 2, a row shows "true"
            // here but is left out of the lookup below, which demands exactly 1.
            return this.Repository.GetIndustryList().Select(Industry => new IndustryModel
            {
                Id = Industry.Id,
                Name = Industry.IndustryType,
                ActiveText = Industry.IsActive > 0 ? "true" : "false"
            }).ToList();
        }

        public IEnumerable<BaseLookup> GetIndustryListForLookup()
        {
            // Unlike the company type lookup, this one is not sorted, so rows keep repository
            // order.
            return this.Repository.GetIndustryList().Where(rep => rep.IsActive.Equals(1)).Select(Industry => new BaseLookup
            {
                value = Industry.Id.ToString(),
                text = Industry.IndustryType,
            }).ToList();
        }
    }
}
