/*
 * Declares client detail operations, mostly keyed by an integer client id: saving a detail model,
 * reading status, name and info, setting an email flag, and returning BaseLookup sequences for
 * lookups, one narrowed by participant id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IClientDetail
    {
        ResponseModel Save(ClientDetailModel clientDetailModel);

        string GetStatusByClientId(int clientId);

        ResponseModel UpdateIsEmail(int clientId, bool isEmail);

        ClientInformationModel GetClientInfoById(int clientId);

        ResultModel GetById(int clientId);

        IEnumerable<BaseLookup> GetAllClientLookup();

        IEnumerable<BaseLookup> GetClientforLookup();

        IEnumerable<BaseLookup> GetReceivableTypeClientLookUp();

        IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId);

        string GetClientNamewithNo(int clientId);

        string GetClientName(int clientId);

    }
}
