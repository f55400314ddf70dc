using System;
using System.Collections.Generic;
using JALRINEX.Repository;
using JALRINEX.Models;
using AutoMapper;

namespace JALRINEX.Business
{
    public class MasterCustomerNotes : IMasterCustomerNotes
    {
        private IMasterCustomerNotesRepository Repository;

        public MasterCustomerNotes(IMasterCustomerNotesRepository repo)
        {
            Repository = repo;
        }

        public IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId)
        {
            return Repository.GetCustomerNotesList(CustomerId);
        }

        public ResponseModel AddNotesForCustomer(MasterCustomerNotesModel note)
        {
            ResponseModel result = null;
            // A local AutoMapper configuration is built on every call, so no maps registered
            // elsewhere are touched.
            var mapper = new MapperConfiguration(x =>
            {
                // The ActionDate value is captured when this configuration is built, which happens
                // on each call, so each note gets the time it was added, replacing any ActionDate
                // the input carried.
                x.CreateMap<MasterCustomerNotesModel, CustomerNote>()
                .ForMember(y => y.ActionDate, y => y.UseValue(DateTimeOffset.Now));
            }).CreateMapper();
            CustomerNote customerNoteModel = mapper.Map<MasterCustomerNotesModel, CustomerNote>(note, new CustomerNote());
            // A zero from Save is treated as failure and any other value as success; both
            // responses carry Id 0, so the saved note's key is not returned.
            if (Repository.Save(customerNoteModel) != 0)
            {
                result = new ResponseModel
                {
                    Id = 0,
                    Message = @"Customer Notes " + JALRINEXResources.Saved,
                    Status = 1
                };
            }
            else
            {
                result = new ResponseModel
                {
                    Id = 0,
                    Message = @"Error adding Customer Notes ",
                    Status = 0
                };
            }

            return result;
        }
    }
}
