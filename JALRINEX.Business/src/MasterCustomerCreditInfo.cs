/*
 * Updates a customer's credit information and keeps an audit of the change. The incoming model is
 * stamped with CreatedOn, then mapped to a CustomerCreditInsurance with ModifiedOn set to now by a
 * mapper built per call. That mapped entity is compared, via audit detail set 11 and the local
 * host's first IP address, with the stored record for the same Id. The save itself goes through
 * the repository's SaveAndAddLinetypeHistory with the old and new line types, and line type
 * history can be read back per customer.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;
using System.Net;

namespace JALRINEX.Business
{
    public class MasterCustomerCreditInfo : IMasterCustomerCreditInfo
    {
        IMasterCustomerCreditInfoRepository Repository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IMasterCustomerBalances CustomerBalanceRepository { get; set; }

        public MasterCustomerCreditInfo(IMasterCustomerCreditInfoRepository repo, ICustomerLineTypeHistoryRepository customerLineTypeHistoryRepository, IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository, IMasterCustomerBalances customerBalanceRepository)
        {
            this.Repository = repo;
            // The line type history repository is handed to the credit info repository's property
            // rather than kept here, so the repository has it for the save that also records line
            // type history.
            this.Repository.CustomerLineTypeHistoryRepository = customerLineTypeHistoryRepository;
            this.AuditTrailRepository = auditTrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
            this.CustomerBalanceRepository = customerBalanceRepository;
        }

        public ResponseModel CustomerCreditInfoUpdate(MasterCustomerCreditInformationModel info)
        {
            ResponseModel b = null;
            info.CreatedOn = DateTimeOffset.Now;
           
            var mapper = new MapperConfiguration(x => x.CreateMap<MasterCustomerCreditInformationModel, JALRINEX.Models.CustomerCreditInsurance>()
                .ForMember(y => y.ModifiedOn, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();
            var creditinfo = mapper.Map<MasterCustomerCreditInformationModel, JALRINEX.Models.CustomerCreditInsurance>(info, new JALRINEX.Models.CustomerCreditInsurance());

            //Save Audit Trail
            string strHostName = Dns.GetHostName();
            IPHostEntry ipHost = Dns.GetHostByName(strHostName);
            string strIPAddress = ipHost.AddressList[0].ToString();
            var auditDetailsCollection = AuditDetailRepository.getAuditDetail(11);
            var customerCreditInsuranceOriginalState = AuditTrailRepository.GetCustomerCreditInsurance(info.Id);
            // The audit is written before the save and does not depend on its outcome.
            AuditTrailRepository.SaveAuditTrail(auditDetailsCollection, customerCreditInsuranceOriginalState, creditinfo, strIPAddress, creditinfo.Id, 11);
            //End

            int res = this.Repository.SaveAndAddLinetypeHistory(info,info.OldLineType,info.LineTypeName);
            // Any non-zero result, negative ones included, is reported as success.
            if(res != 0)
            {
                 b= new ResponseModel()
                {
                    Id = 0,
                    Message = "Credit Information " + JALRINEXResources.Updated,
                    Status = 1
                };
            }
            else
            {
                b= new ResponseModel()
                {
                    Id = 0,
                    Message = "Error Updating Credit Information",
                    Status = 0
                };
            }
            return b;
        }

        public IEnumerable<CustomerLineTypeHistoryModel> getCustomerLineTypeHistories(int customerId)
        {
            return this.Repository.getCustomerLineTypeHistories(customerId);
        }


    }
}
