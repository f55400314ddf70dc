/*
 * Declares the data-access contract for ClientDetail records keyed by int. It adds saving, a final
 * save by client id, lists, lookups and single-field reads to the generic IRepository members, and
 * a settable IWorkFlowTransactionRepository property through which callers supply a workflow
 * repository object.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientDetailRepository : IRepository<ClientDetail, int>
    {
        IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        int Save(ClientDetail clientDetail);
        int SaveFinal(int clientId);
        IEnumerable<ClientDetail> GetClientList();
        /// <summary>
        /// Both checks take an id alongside the value and return only a bool, so a caller learns
        /// whether a match exists but not which record matched.
        /// </summary>
        bool GetClientByEmail(int id, string emailId);
        bool GetClientByName(int id, string name);
        int GetStatusByClientId(int clientId);
        void UpdateIsEmail(int clientId, bool isEmail);
        ClientInformationModel GetDetailById(int clientId);
        IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId);
        IEnumerable<BaseLookup> GetAllClientLookup();
        IEnumerable<BaseLookup> GetReceivableTypeClientLookUp();
        IEnumerable<BaseLookup> GetClientforLookup();

        string GetClientName(int clientId);

        string GetClientNamewithNo(int clientId);
    }    
}
