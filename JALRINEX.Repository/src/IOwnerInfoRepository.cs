/*
 * Manages client owner information: save, delete by id, update from a client contact, list and
 * fetch owners, and compute an owner's overall ownership of a client. Each SelectorDeselect method
 * applies to an array of contact ids, for email, online access or credit email selection.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IOwnerInfoRepository
    {
        int Save(OwnerInfo OwnerInfo);

        void Delete(int id);
        void UpdatefromClientContact(OwnerInfo model);

        IEnumerable<OwnerInfoModel> GetOwnerInfoList(int clientId);

        OwnerInfo GetOwnerInfoById(int id);

        int GetClientOverallOwnership(int clientId, int ownerId);

        void SelectorDeselectEmail(int[] contactIds);

        void SelectorDeselectOnlineAccess(int[] contactIds);

        DocumentLiteModel GetById(int id);

        void SelectorDeselectCreditEmail(int[] contactIds);
    }
}
