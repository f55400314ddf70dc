/*
 * Manages owner and officer records for a client through IOwnerInfoRepository: saving under an
 * ownership-percentage cap, listing, reading, deleting, and updating from client contact data.
 * Suffix lookups come from the Suffix enum, and state lookups come from the injected IState
 * service. Save asks the repository for the client's existing ownership total and returns early,
 * before any write, when the sum would pass 100.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class OwnerInfoBusiness : BaseBusiness, IOwnerInfo
    {
        public IOwnerInfoRepository Repository { get; set; }
        public IState State { get; set; }


        public OwnerInfoBusiness(IOwnerInfoRepository repository, IState state)
        {
            this.Repository = repository;
            this.State = state;
        }

        public ResponseModel Save(OwnerInfoModel ownerInfoModel)
        {
            var ownerInfo = EntityMapper.Map(ownerInfoModel);
            var ClientOwnership = GetClientOverallOwnership(ownerInfoModel.ClientId, ownerInfoModel.Id);
            // A null Ownership counts as 0, and only totals above 100 are refused. If others hold
            // 60, an entry of 50 gives 110 and is rejected, while 40 gives exactly 100 and is
            // saved.
            if (ownerInfoModel.Ownership.GetValueOrDefault() + ClientOwnership > 100)
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = "Sum of all Owners Ownership % (C-14)  should equal to 100 %",
                    Status = 0
                };
            }
            var Id = this.Repository.Save(ownerInfo);

            return new ResponseModel
            {
                Id = Id,
                Message = "Owner/Officer Information " + (ownerInfoModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<BaseLookup> GetSuffixList()
        {
            // Text is the enum member name and value is its number, the same pairs
            // GetOwnerInfoList builds inline.
            var list = Enum.GetValues(typeof(GlobalEnums.Suffix)).Cast<GlobalEnums.Suffix>().Select(x => new BaseLookup
            {
                text = x.ToString(),
                value = Convert.ToInt32(x).ToString(),
            });

            return list;
        }

        public IEnumerable<OwnerInfoModel> GetOwnerList(int clientId)
        {
            // ToList materialises the rows, whereas GetOwnerInfoList passes the repository
            // sequence on as returned.
            return this.Repository.GetOwnerInfoList(clientId).ToList();
        }

        public ResultModel GetOwnerInfoList(int clientId)
        {
            IEnumerable<OwnerInfoModel> owneList = this.Repository.GetOwnerInfoList(clientId);

            // The Lookups block uses collection-initializer syntax, so both entries are added to
            // the collection the new ResultModel already holds.
            return new ResultModel()
            {
                Data = owneList,
                Lookups =
                {
                    {"SuffixList",Enum.GetValues(typeof(GlobalEnums.Suffix)).Cast<GlobalEnums.Suffix>().Select(x => new BaseLookup
                    {
                        text = x.ToString(),
                        value = Convert.ToInt32(x).ToString(),
                    }) },
                    {"StateList", State.GetStatesForLookup() }
                }
            };
        }

        public OwnerInfoModel GetOwnerInfo(int id)
        {
            return EntityMapper.Map(Repository.GetOwnerInfoById(id));
        }

        public int GetClientOverallOwnership(int clientId, int ownerId)
        {
            return (this.Repository.GetClientOverallOwnership(clientId, ownerId));

        }

        public ResponseModel Delete(int id)
        {
            this.Repository.Delete(id);
            return new ResponseModel()
            {
                Id = id,
                Message = "Owner/Officer Information " + JALRINEXResources.Deleted,
                Status = 1
            };
        }
        public ResponseModel UpdatefromClientContact(ClientContactModel model)
        {
            // Only contact fields are copied, with Phone going into HomePhone; other owner fields
            // such as Ownership stay at their defaults on this entity.
            var ownerInfoModel = new Models.OwnerInfo()
            {
                Id = model.Id,
                ClientId = model.ClientId,
                FirstName = model.FirstName,
                LastName = model.LastName,
                MiddleName = model.MiddleName,
                Title = model.Title,
                HomePhone = model.Phone,
                Email = model.Email
            };

            this.Repository.UpdatefromClientContact(ownerInfoModel);
            // The response Id is always 0, whatever record was updated.
            return new ResponseModel
            {
                Id = 0,
                Message = "Client Contact " + (model.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };

        }

        public DocumentLiteModel GetDocumentById(int id)
        {
            var document = this.Repository.GetById(id);
            // Only Id, FileName and FileData are passed on.
            return new DocumentLiteModel()
            {
                Id = document.Id,
                FileName = document.FileName,
                FileData = document.FileData
            };

        }
    }
}
