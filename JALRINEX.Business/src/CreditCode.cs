/*
 * Manages credit codes, each a name with an optional line amount and an active flag. Save rejects
 * a name that the repository reports as taken and otherwise writes the record. The list method
 * turns stored codes into display models, and the lookup method offers only active codes sorted by
 * name.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class CreditCodeBusiness : BaseBusiness, ICreditCode
    {
        public ICreditCodeRepository Repository { get; set; }
        public CreditCodeBusiness(ICreditCodeRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(CreditCodeModel creditcode)
        {
            // The repository receives both the id and the name, so it can tell a record keeping
            // its own name from a clash with another record. A true result returns Status 0 and
            // nothing is saved.
            if (this.Repository.GetCreditCodeByName(creditcode.Id, creditcode.Name))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.CreditCodeExists, Status = 0 };
            }
            else
            {
                JALRINEX.Models.CreditCode creditCode = new JALRINEX.Models.CreditCode()
                {
                    CreditCodeName = creditcode.Name,
                    LineAmount = creditcode.LineAmount,
                    Id = creditcode.Id,
                    CreatedBy = creditcode.CreatedBy,
                    CreatedOn = DateTimeOffset.Now,
                    IsActive = creditcode.IsActive ? true : false
                };

                // The repository's return value is not read, so the response Id below echoes the
                // incoming Id. For a new code that Id is 0.
                this.Repository.Save(creditCode);
                return new ResponseModel() { Id = creditcode.Id, Message = "Credit Code Name " + (creditcode.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
            }
        }
        public IEnumerable<CreditCodeModel> GetCreditCodeList()
        {
            return this.Repository.GetCreditCodeList().Select(creditcode => new CreditCodeModel()
            {
                Id = creditcode.Id,
                Name = creditcode.CreditCodeName,
                LineAmount = creditcode.LineAmount,
                ActiveText = creditcode.IsActive ? "true" : "false"
            }).ToList();
        }

        public IEnumerable<BaseLookup> GetCreditCodeListForLookup()
        {
            // Only active codes are kept. subloan carries the line amount as text, or "0" when
            // LineAmount is null; for example, a code with no amount yields subloan "0". Both
            // OrderBy calls sort by the same name.
            return this.Repository.GetCreditCodeList().Where(rep => rep.IsActive).OrderBy(x => x.CreditCodeName).Select(rec => new BaseLookup { value = rec.Id.ToString(), text = rec.CreditCodeName,subloan=rec.LineAmount.HasValue ? rec.LineAmount.ToString() : "0" }).OrderBy(x => x.text).ToList();
        }

    }
}
