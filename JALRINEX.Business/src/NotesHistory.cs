/*
 * Saves notes and reads the note history for a given type id and type value. SaveNotes maps the
 * incoming model to the stored entity with a creation timestamp. It then turns the repository's
 * save count into a success or error response.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Repository;
using JALRINEX.Models;
using AutoMapper;

namespace JALRINEX.Business
{
    public class NotesHistoryBusiness : INotesHistory
    {
        public INotesHistoryRepository Repository { get; set; }
        public NotesHistoryBusiness(INotesHistoryRepository repository)
        {
            this.Repository = repository;
        }
        public ResponseModel SaveNotes(NotesHistoryModel note)
        {
            ResponseModel response = new ResponseModel();
            try
            {
                // A local AutoMapper configuration is built on every call, so no other maps are
                // touched.
                var mapper = new MapperConfiguration(x =>
                {
                    // CreatedOn is set to the current time, not to any value on the incoming
                    // model. UseValue captures DateTimeOffset.Now when the configuration is built,
                    // and that happens during this call.
                    x.CreateMap<NotesHistoryModel, JALRINEX.Models.NotesHistory>()
                     .ForMember(y => y.CreatedOn, opt => opt.UseValue(System.DateTimeOffset.Now));
                 }).CreateMapper();

                var notes = mapper.Map<NotesHistoryModel, JALRINEX.Models.NotesHistory>(note, new JALRINEX.Models.NotesHistory());

                // A positive return from Save counts as success and gives Status 1. Zero or a
                // negative value gives Status 0 and an error message.
                if (Repository.Save(notes) > 0)
                {
                    response = new ResponseModel() { Message = "Note Saved Successfully ", Status = 1 };
                }

                else
                {
                    response = new ResponseModel() { Message = "Error Saving Notes", Status = 0 };
                }

                return response;
            }
            catch (Exception ex)
            {
                // Any failure in mapping or saving leaves the method through this catch, so no
                // response is returned for it.
                throw ex;
            }
        }

        /// <summary>
        /// Both arguments are forwarded unchanged.
        /// </summary>
        public IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue)
        {
            return Repository.GetNotesHistoryList(typeId, typeValue);
        }
    }
}
