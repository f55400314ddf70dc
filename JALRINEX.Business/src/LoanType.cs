/*
 * Turns LoanTypeModel input into stored LoanType records and reads them back, either as display
 * models or as value/text lookup items limited to active types. Save asks the repository about the
 * name before building the record. The three readers each take the full repository list and
 * reshape it.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class LoanTypeBusiness : BaseBusiness, ILoanType
    {
        public ILoanTypeRepository Repository { get; set; }

        public LoanTypeBusiness(ILoanTypeRepository repository)
        {
            Repository = repository;
        }

        public ResponseModel Save(LoanTypeModel loanType)
        {
            // A true result stops the save before any record is built and returns a failed
            // response with Id 0. Both the incoming Id and the name go to the check.
            if (Repository.GetLoanTypeByName(loanType.Id, loanType.Type))
            {
                return new ResponseModel
                {
                    Id = 0,
                    Message = JALRINEXResources.LoanTypeExists,
                    Status = (int)GlobalEnums.TransactionStatus.Failed
                };
            }

            // The stored flag is an int, so true is written as 1 and false as 0. CreatedOn gets
            // the current time on every save, whether the record is new or existing.
            var f = new JALRINEX.Models.LoanType
            {
                Type = loanType.Type,
                TypeAbbreviation = loanType.TypeAbbreviation,
                Id = loanType.Id,
                SubLoanNumber = loanType.SubLoanNumber,
                CreatedBy = loanType.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = loanType.IsActive ? 1 : 0
            };

            Repository.Save(f);

            // The wording depends only on the incoming Id: 0 gives the saved text and any other
            // value gives the updated text. The response Id is the Id exactly as passed in.
            return new ResponseModel
            {
                Id = loanType.Id,
                Message = "Loan Type " + (loanType.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = (int)GlobalEnums.TransactionStatus.Success
            };
        }

        public IEnumerable<LoanTypeModel> GetLoanTypeList()
        {
            // Any IsActive above zero shows as "true" here, while the lookups below keep only rows
            // equal to 1. A stored 2 therefore appears active in this list but is absent from the
            // lookups.
            var loanType = Repository.GetLoanTypeList().Select(LoanType => new LoanTypeModel
            {
                Id = LoanType.Id,
                Type = LoanType.Type,
                TypeAbbreviation = LoanType.TypeAbbreviation,
                ActiveText = (LoanType.IsActive > 0 ? "true" : "false"),
                SubLoanNumber = LoanType.SubLoanNumber
            });

            return loanType.ToList();
        }

        public IEnumerable<BaseLookup> GetLoanTypeListForLookupforAll()
        {
            var LoanTypes = Repository.GetLoanTypeList().Where(rep => rep.IsActive.Equals(1)).
                                        Select(LoanType => new BaseLookup
                                        {
                                            value = LoanType.Id.ToString(),
                                            text = LoanType.Type,
                                            subloan = LoanType.SubLoanNumber
                                        });

            return LoanTypes.ToList();

        }

        public IEnumerable<BaseLookup> GetLoanTypeListForLookup(int id)
        {

            // Works like the method above but also drops the type whose Id equals id. For example,
            // id 5 returns every active type except type 5, and an id that matches no row returns
            // them all.
            var LoanTypes = Repository.GetLoanTypeList().Where(rep => rep.IsActive.Equals(1) && rep.Id != id).
                                        Select(LoanType => new BaseLookup
                                        {
                                            value = LoanType.Id.ToString(),
                                            text = LoanType.Type,
                                            subloan = LoanType.SubLoanNumber
                                        });

            return LoanTypes.ToList();

        }
    }
}
