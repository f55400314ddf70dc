/*
 * Saves charge back codes and reads them back, either as a full list or as a lookup of active
 * codes only, all through the injected repository. Save checks for a clash before writing and
 * reports the outcome in a ResponseModel rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Models.Resources;
namespace JALRINEX.Business
{
    public class ChargeBackCode : BaseBusiness, IChargeBackCode
    {
        public IChargeBackCodeRepository Repository { get; set; }
        public ChargeBackCode(IChargeBackCodeRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// Save Charge Back Code Name
        /// </summary>
        /// <param name="chargeBackCode"></param>
        /// <returns></returns>
        public ResponseModel Save(ChargeBackCodeModel chargeBackCode)
        {
            // When the repository reports a match for this Id and code, the save stops here with
            // Id 0 and a failure status, and nothing is written.
            if (Repository.GetChargeBackCodeByNameOrId(chargeBackCode.Id, chargeBackCode.ChargeBackCode))
            {
                return new ResponseModel { Id = 0, Message = JALRINEXResources.ChargeBackCodeExists, Status = (int)ResponseStatus.Failure };
            }
            // CreatedOn is stamped with the current time on every call, updates included, and
            // CreatedBy comes straight from the caller.
            ChargeBackCodes ChargeBackCodeData = new ChargeBackCodes()
            {
                ChargeBackCode = chargeBackCode.ChargeBackCode ,
                Id = chargeBackCode.Id,
                CreatedBy = chargeBackCode.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now,
                IsActive = chargeBackCode.IsActive ? true : false,

            };
            Repository.Save(ChargeBackCodeData);
            // The Id returned is the one passed in, so a new record (Id 0) reports 0 with the
            // Saved text, while any other Id reports Updated.
            return new ResponseModel { Id = chargeBackCode.Id, Message = "Charge Back Code Name " + (chargeBackCode.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = (int)ResponseStatus.Success };
        }

        /// <summary>
        /// Get Charge Back Code List
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ChargeBackCodeModel> GetChargeBackCodeList()
        {
            return Repository.GetChargeBackCodeList().Select(chargeBackCode => new ChargeBackCodeModel
            {
                Id = chargeBackCode.Id,
                ChargeBackCode = chargeBackCode.ChargeBackCode,
                ActiveText = chargeBackCode.IsActive ? "true" : "false",
            }).ToList();
        }
       /// <summary>
       /// Get Charge Back Code List For Lookup
       /// </summary>
       /// <returns></returns>
        public IEnumerable<BaseLookup> GetChargeBackCodeListForLookup()
        {
            // Only active codes are kept, sorted by name, with the Id turned into a string value;
            // unlike the full list, this query is returned without ToList.
            return Repository.GetChargeBackCodeList().Where(rep => rep.IsActive.Equals(true)).Select(chargeBackCode => new BaseLookup
            {
                value = chargeBackCode.Id.ToString(),
                text = chargeBackCode.ChargeBackCode,
            }).OrderBy(x => x.text);
            
        }



    }
}
