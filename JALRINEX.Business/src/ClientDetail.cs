/*
 * Wraps the client detail repository for saving and reading client records, turning results into
 * response or result models for callers. Save refuses a company name the repository reports as
 * already taken, otherwise maps the model to an entity and persists it. GetById bundles the mapped
 * client with lookup lists from the injected source, state, BDO and underwriter services. The
 * repository is given its workflow transaction repository in the constructor, so that wiring
 * exists before any repository call; the remaining methods forward straight to the repository.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class ClientDetailBusiness : BaseBusiness, IClientDetail
    {
        public JALRINEX.Repository.IClientDetailRepository Repository { get; set; }
        public JALRINEX.Repository.IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public ISource Source { get; set; }
       
        public IState State { get; set; }
        public IBDO BDO { get; set; }
        public IUnderWriter UnderWriter { get; set; }

        
        /// <summary>
        /// The workflow repository is attached to the client repository itself rather than kept
        /// only here, so the repository can use it during its own operations.
        /// </summary>
        public ClientDetailBusiness(JALRINEX.Repository.IClientDetailRepository repository, Repository.IWorkFlowTransactionRepository workFlowrepository, ISource source, IState state, IBDO bDO, IUnderWriter underWriter)
        {
            Repository = repository;
            repository.WorkFlowTransactionRepository = workFlowrepository;
            Source = source;
            State = state;
            BDO = bDO;
            UnderWriter = underWriter;
        }
        public ResponseModel Save(JALRINEX.Models.ClientDetailModel clientDetailModel)
        {
            // The model's Id is passed along with the name to the duplicate check; when it reports
            // a match, nothing is mapped or saved and the caller gets Status 0 with Id 0.
            if (Repository.GetClientByName(clientDetailModel.Id, clientDetailModel.CompanyName))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.ClientNameExists,
                    Status = 0
                };
            }
            JALRINEX.Models.ClientDetail clientDetail = EntityMapper.Map(clientDetailModel);
            int clientId = Repository.Save(clientDetail);

            // The saved/updated wording follows the incoming model's Id, not the returned
            // clientId: a new client with Id 0 yields "Client Details " plus the Saved text.
            return new ResponseModel()
            {
                Id = clientId,
                Message = "Client Details " + (clientDetailModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public ResultModel GetById(int clientId)
        {
            // The client is mapped into Data before the null check below, so Data is built even
            // when no client is found.
            JALRINEX.Models.ClientDetail clientDetail = Repository.GetById(clientId);
            ResultModel resultModel = new ResultModel() { Data = EntityMapper.Map(clientDetail) };
            resultModel.Lookups.Add("SourceList", Source.GetSourceListForLookup());
            resultModel.Lookups.Add("StateList", State.GetStatesForLookup());
            // The BDO list depends on the client's Source value, so it is added only when a client
            // exists; the other lookup keys are always present.
            if (clientDetail != null)
            {
                resultModel.Lookups.Add("BDOList", BDO.GetBDObySourceId(clientDetail.Source));
            }
            resultModel.Lookups.Add("Underwriter", UnderWriter.GetUnderWriterLookup());
            return resultModel;
        }

        /// <summary>
        /// The repository returns a numeric state; Enum.GetName turns it into its GlobalEnums.State
        /// member name and gives null when no member has that value.
        /// </summary>
        public string GetStatusByClientId(int clientId)
        {
            var stateOrder = Repository.GetStatusByClientId(clientId);
            return Enum.GetName(typeof(GlobalEnums.State), stateOrder);
        }
        /// <summary>
        /// The reply always reports success with Id 0, whatever the update did.
        /// </summary>
        public ResponseModel UpdateIsEmail(int clientId, bool isEmail)
        {
            Repository.UpdateIsEmail(clientId, isEmail);
            return new ResponseModel()
            {
                Id = 0, 
                Message = JALRINEXResources.EmailSetting,
                Status = 1
            };
        }
        
        public ClientInformationModel GetClientInfoById(int clientId)
        {
            return Repository.GetDetailById(clientId);
        }
        public IEnumerable<BaseLookup> GetAllClientLookup()
        {
            return Repository.GetAllClientLookup();
        }
        public IEnumerable<BaseLookup> GetReceivableTypeClientLookUp()
        {
            return Repository.GetReceivableTypeClientLookUp();
        }
        public IEnumerable<BaseLookup> GetClientforLookup()
        {
            return Repository.GetClientforLookup();
        }
        public IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId)
        {
            return Repository.GetParticipantClientsforLookup(participantId);

        }
        public string GetClientName(int clientId)
        {
            return Repository.GetClientName(clientId);
        }
        public string GetClientNamewithNo(int clientId)
        {
            return Repository.GetClientNamewithNo(clientId);
        }
    }
}
