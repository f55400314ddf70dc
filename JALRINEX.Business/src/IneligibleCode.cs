/*
 * Maintains the list of ineligible codes. Save refuses a name that the repository reports as taken
 * by another record and otherwise stores the code with a fresh CreatedOn. The list method maps
 * stored codes to models with a text active flag. The lookup comes straight from the repository.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class IneligibleCodeBusiness : BaseBusiness, IIneligibleCode
    {
        public IIneligibleCodeRepository Repository { get; set; }
        public IneligibleCodeBusiness(IIneligibleCodeRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(IneligibleCodeModel ineligibleCode)
        {
            // Passing the current Id lets the repository exclude the record being edited from the
            // name check. A clash returns Status 0 with the TermsExists message.
            if (this.Repository.GetIneligibleCodeByName(ineligibleCode.Id, ineligibleCode.IneligibleCodeName))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.TermsExists, Status = 0 };
            }
            else
            {
                JALRINEX.Models.IneligibleCode ner = new JALRINEX.Models.IneligibleCode()
                {
                    IneligibleCodeName = ineligibleCode.IneligibleCodeName,
                    Id = ineligibleCode.Id,
                    CreatedBy = ineligibleCode.CreatedBy,
                    CreatedOn = DateTimeOffset.Now,
                    IsActive = ineligibleCode.IsActive ? true : false
                };

                // The saved id is not captured, so the response Id echoes the incoming Id, which
                // is 0 for a new code.
                this.Repository.Save(ner);
                return new ResponseModel() { Id = ineligibleCode.Id, Message = "IneligibleCode Name " + (ineligibleCode.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
            }
        }

        public IEnumerable<IneligibleCodeModel> GetIneligibleCodeList()
        {
            return this.Repository.GetIneligibleCodeList().Select(ineligibleCode => new IneligibleCodeModel()
            {
                Id = ineligibleCode.Id,
                IneligibleCodeName = ineligibleCode.IneligibleCodeName,
                ActiveText = ineligibleCode.IsActive ? "true" : "false"
            }).ToList();
        }

        public IEnumerable<BaseLookupInt> GetIneligibleCodeLookup()
        {
            // The repository result is returned as is, without mapping or sorting.
            return this.Repository.GetIneligibleCodeLookup();
        }
    }
}
