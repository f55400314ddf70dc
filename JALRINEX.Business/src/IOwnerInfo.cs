/*
 * Declares owner information maintenance: save, and delete by int id, an update taken from a
 * ClientContactModel, suffix lookups, a list and an ownership figure scoped by client, and a
 * document fetched by id.
 */
using System.Collections.Generic;
using System.Transactions;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Common;

namespace JALRINEX.Business
{
   public interface IOwnerInfo
    {
        ResponseModel Save(OwnerInfoModel OwnerInfo);
        ResponseModel Delete(int id);
        ResponseModel UpdatefromClientContact(ClientContactModel model);
        IEnumerable<BaseLookup> GetSuffixList();
        ResultModel GetOwnerInfoList(int clientId);
        OwnerInfoModel GetOwnerInfo(int id);
        int GetClientOverallOwnership(int clientId,int OwnerId);
        DocumentLiteModel GetDocumentById(int id);

    }
}
