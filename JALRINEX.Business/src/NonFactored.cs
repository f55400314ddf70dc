/*
 * Manages non-factored reason codes through the repository. Save rejects a record when the
 * repository's name check reports a match; otherwise it builds the entity with a fresh creation
 * time and stores it. GetNonFactoredList projects every record, with its active flag turned into a
 * "true" or "false" string. GetNonFactoredListForLookup returns only active records as value/text
 * pairs. Save returns Status 1 on success and Status 0 on rejection.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;

namespace JALRINEX.Business
{
    public class NonFactoredBusiness : BaseBusiness, INonFactored
    {
        public INonFactoredRepository Repository { get; set; }

        public NonFactoredBusiness(INonFactoredRepository repository)
        {
            Repository = repository;
        }

        public ResponseModel Save(NonFactoredModel nonFactored)
        {
            // When the repository reports true for this Id and name, nothing is saved and the
            // response carries Id 0 and Status 0.
            if (Repository.GetNonFactoredByName(nonFactored.Id, nonFactored.ReasonCodeName))
            {
                return new ResponseModel { Id = 0, Message = JALRINEXResources.NonFactoredExists, Status = 0 };
            }
            
            var model = new JALRINEX.Models.NonFactored
            {
                ReasonCodeName = nonFactored.ReasonCodeName,
                Id = nonFactored.Id,
                CreatedBy = nonFactored.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = nonFactored.IsActive == true ? true : false
            };

            Repository.Save(model);
            // The response echoes the incoming Id, so a new record returns 0 rather than a stored
            // key. Id 0 yields "Saved"; any other Id yields "Updated".
            return new ResponseModel { Id = nonFactored.Id, Message = "Reason Code Name " + (nonFactored.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
        }

        public IEnumerable<NonFactoredModel> GetNonFactoredList()
        {
            // ActiveText is the string "true" or "false", not a bool, for display use.
            var disputeCodelist = Repository.GetNonFactoredList().Select(nonFactored => new NonFactoredModel()
                                                                      {
                                                                          Id = nonFactored.Id,
                                                                          ReasonCodeName = nonFactored.ReasonCodeName,                                                                          
                                                                          ActiveText = nonFactored.IsActive == true ? "true" : "false"                                                                          
                                                                      });
            return disputeCodelist.ToList();
        }

        public IEnumerable<BaseLookup> GetNonFactoredListForLookup()
        {
            // Only active codes are offered; value is the numeric Id as a string, e.g. 7 becomes
            // "7", and text is the reason code name.
            var collection = Repository.GetNonFactoredList().Where(rep => rep.IsActive.Equals(true)).Select(nonFactored => new BaseLookup
                                                                                          {
                                                                                              value = nonFactored.Id.ToString(),
                                                                                              text = nonFactored.ReasonCodeName
                                                                                          });
            return collection.ToList();
        }
    }
}
