/*
 * Stores underwriter records that each link to a user id. Save returns a failure when the
 * repository's GetUserByID check is true; otherwise it creates an entity stamped with the current
 * time and saves it. The list and lookup methods materialize repository results with ToList.
 */
#region Using Directives

using System.Linq;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

#endregion

namespace JALRINEX.Business
{
    public class UnderWriterBusiness : BaseBusiness, IUnderWriter
    {
        private IUnderWriterRepository Repository { get; set; }

        public UnderWriterBusiness(IUnderWriterRepository repository)
        {
            Repository = repository;
        }

        public ResponseModel Save(UnderWriterModel UnderWriter)
        {
            if (Repository.GetUserByID(UnderWriter.Id, UnderWriter.UserId))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.UserExistsInUnderWriter, Status = (int)GlobalEnums.TransactionStatus.Failed };
            }

            // UserId goes through ToString and int.Parse, so any value whose text is not an
            // integer throws FormatException.
            Models.UnderWriter underWriter = new Models.UnderWriter()
            {
                UserId = int.Parse(UnderWriter.UserId.ToString()),
                Id = UnderWriter.Id,
                CreatedBy = UnderWriter.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now
            };
            Repository.Save(underWriter);

            // Id echoes the incoming Id, so a new underwriter reports 0 and its message reads
            // Saved.
            return new ResponseModel() { Id = UnderWriter.Id, Message = "UnderWriter " + (UnderWriter.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = (int)GlobalEnums.TransactionStatus.Success };
        }

        public IEnumerable<UnderWriterModel> GetUnderWriterList()
        {
            return Repository.GetUnderWriterList().ToList();
        }
        public IEnumerable<BaseLookup> GetUnderWriterLookup()
        {
            return Repository.GetUnderWriterLookup().ToList();
        }
    }
}
