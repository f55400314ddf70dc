/*
 * Saves company type records and serves them as full lists or lookup pairs through the injected
 * ICompanyTypeRepository. Save asks the repository for a match on Id and name and stops when it
 * reports one; otherwise it stores a new CompanyType entity.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class CompanyTypeBusiness : BaseBusiness, ICompanyType
    {
        public ICompanyTypeRepository Repository { get; set; }

        public CompanyTypeBusiness(ICompanyTypeRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(CompanyTypeModel compType)
        {

            // A true result returns Status 0 with the CompanyTypeExists message, and nothing is
            // written.
            if (this.Repository.GetCompanyTypeByName(compType.Id, compType.Name))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.CompanyTypeExists,
                    Status = 0
                };
            }

            // CreatedOn is stamped on every save, updates included, and the bool IsActive becomes
            // 1 or 0.
            var CompType = new Models.CompanyType()
            {
                Name = compType.Name,
                Id = compType.Id,
                CreatedBy = compType.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = compType.IsActive ? 1 : 0,
            };

            this.Repository.Save(CompType);
            // Id echoes the incoming value, so a new record answers with 0, and only that case
            // says Saved.
            return new ResponseModel
            {
                Id = compType.Id,
                Message = "Company Type " + (compType.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<CompanyTypeModel> GetCompanyTypeList()
        {
            // The Select is deferred, so the mapping runs again each time the caller enumerates
            // the result.
            return (this.Repository.GetCompanyTypeList().Select(compType => new CompanyTypeModel
            {
                Id = compType.Id,
                Name = compType.Name,
            }));
        }

        public IEnumerable<BaseLookup> GetCompanyTypeListForLookup()
        {
            // Keeps only rows whose IsActive equals exactly 1 and sorts them by display text,
            // unlike the plain list.
            return (this.Repository.GetCompanyTypeList().Where(rep => rep.IsActive.Equals(1)).Select(compType => new BaseLookup
            {
                value = compType.Id.ToString(),
                text = compType.Name,
            })).OrderBy(x => x.text);
        }
    }
}
