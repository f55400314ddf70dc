/*
 * Reads and saves customer-client relationships and writes an audit trail for the setup and credit
 * insurance records attached to them. A save maps the incoming model to an entity, attaches
 * billing info, contacts, setup and credit insurance child rows to it, and stores the whole graph
 * in one repository call. For an existing relationship, the old setup and insurance rows are
 * fetched and audited against the new ones before the save. For a new one, the audit rows are
 * inserted after the save. The audit records the IP address of the machine running this code.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using JALRINEX.Repository;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    public class CustomerClientRelationshipBusiness : BaseBusiness, ICustomerClientRelationship
    {
        public ICustomerClientRelationshipRepository Repository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }


        public CustomerClientRelationshipBusiness(ICustomerClientRelationshipRepository repository, IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            Repository = repository;
            AuditTrailRepository = auditTrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        public IEnumerable<MasterCustomerLiteModel> GetCustomerClientRelationshipFilteredList(string Phone, string searchTerm)
        {
            return Repository.GetCustomerClientRelationshipFilteredList(Phone, searchTerm);
        }

        public CustomerClientRelationshipModel GetCustBillingAndCreditInsuranceInfo(int customerId)
        {
            return Repository.GetCustBillingAndCreditInsuranceInfo(customerId);
        }

        public bool CheckCustomerClientRelationshipExists(int clientId, int customerId)
        {
            return Repository.CheckCustomerClientRelationshipExists(clientId, customerId);
        }

        /// <summary>
        /// A duplicate client-customer pair is rejected only for new records (Id 0), so an update
        /// of an existing pair passes. CustomerId arrives as a string and is parsed here, so a
        /// non-numeric value throws FormatException before anything is saved.
        /// </summary>
        public ResponseModel SaveCustClientRelationship(CustomerClientRelationshipModel CustomerClientRelationship)
        {
            JALRINEX.Models.CustomerClientRelationship custClientRel = EntityMapper.Map(CustomerClientRelationship);
            if (Repository.CheckCustomerClientRelationshipExists(CustomerClientRelationship.ClientId, Int32.Parse(CustomerClientRelationship.CustomerId)) && CustomerClientRelationship.Id == 0)
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.CustomerClientRelationshipExists, Status = 0 };
            }
            else
            {
                
                // Kept so that the final message can tell a new record (0) from an update.
                int nOldId = CustomerClientRelationship.Id;


                CustomerBillingInfo cInfo = EntityMapper.Map(CustomerClientRelationship.CustomerBillingInfo);
                // Each child row takes the relationship Id from the model, which is 0 for a new
                // relationship.
                cInfo.CustomerClientId = CustomerClientRelationship.Id;
                // The billing, setup and insurance rows take CreatedBy from the mapped entity,
                // while the contacts below take it from the model.
                cInfo.CreatedBy = custClientRel.CreatedBy;
                custClientRel.CustomerBillingInfoes.Add(cInfo);


                List<JALRINEX.Models.CustomerContact> lstCont = new List<JALRINEX.Models.CustomerContact>(); 

                if (CustomerClientRelationship.customerContactList != null)
                {
                    foreach (var item in CustomerClientRelationship.customerContactList)
                    {
                        JALRINEX.Models.CustomerContact custContract = EntityMapper.Map(item);
                        // Each contact gets the customer Id parsed again from the string and is
                        // always marked active, whatever the incoming item says.
                        custContract.CustomerId = Convert.ToInt32(CustomerClientRelationship.CustomerId);
                        custContract.CustomerClientId = CustomerClientRelationship.Id;
                        custContract.CreatedBy = CustomerClientRelationship.CreatedBy;
                        custContract.IsActive = true;
                        lstCont.Add(custContract);

                        custClientRel.CustomerContacts.Add(custContract);
                    }
                }


                CustomerSetup mCustSetup = EntityMapper.Map(CustomerClientRelationship.MasterCustomerSetup);
                mCustSetup.CustomerClientId = CustomerClientRelationship.Id;
                mCustSetup.CreatedBy = custClientRel.CreatedBy;
                custClientRel.CustomerSetups.Add(mCustSetup);


                CustomerClientCreditInsurance mCustCreditIns = EntityMapper.Map(CustomerClientRelationship.RefactoredCreditInsurance);
                mCustCreditIns.CustomerClientId = CustomerClientRelationship.Id;
                mCustCreditIns.CreatedBy = custClientRel.CreatedBy;
                custClientRel.CustomerClientCreditInsurances.Add(mCustCreditIns);

                var hostName = Dns.GetHostByName(Dns.GetHostName());
                // Uses the first address that DNS returns for the local host name, so the trail
                // records the server's address, not the end user's.
                string ipAddress = hostName.AddressList[0].ToString();

                // The detail list fetched with 10 goes with the customer setup rows, and the one
                // fetched with 12 goes with the credit insurance rows. The same numbers are passed
                // again to each audit call.
                IEnumerable<JALRINEX.Models.AuditDetail> lstAudCustSetupDetail = AuditDetailRepository.getAuditDetail(10);
                IEnumerable<JALRINEX.Models.AuditDetail> lstAudCustClientDetail = AuditDetailRepository.getAuditDetail(12);

                int nFlag = 0;

                if (custClientRel.Id > 0)
                {
                    // The old values must be read before Repository.Save; otherwise the comparison
                    // would see the new data on both sides.
                    var oldCustomerSetup = AuditTrailRepository.GetCustomerSetup(custClientRel.Id);

                    if (oldCustomerSetup != null)
                    {
                        AuditTrailRepository.SaveAuditTrail(lstAudCustSetupDetail, oldCustomerSetup, custClientRel.CustomerSetups.FirstOrDefault(), ipAddress, custClientRel.CustomerSetups.FirstOrDefault().Id, 10);
                    }

                    // One insurance row was added above, so the collection is not empty and First
                    // does not throw.
                    var oldCustomerClientInsurance = AuditTrailRepository.GetCustomerClientCreditInsurance(custClientRel.CustomerClientCreditInsurances.First().Id);

                    if (oldCustomerClientInsurance != null)
                    {
                        AuditTrailRepository.SaveAuditTrail(lstAudCustClientDetail, oldCustomerClientInsurance, custClientRel.CustomerClientCreditInsurances.FirstOrDefault(), ipAddress, custClientRel.CustomerClientCreditInsurances.FirstOrDefault().Id, 12);
                    }

                }
                else
                {
                    nFlag = 1;
                }

                var newId = Repository.Save(custClientRel);

                // New records are audited only after the save, and each child row's Id is read at
                // that point.
                if (nFlag == 1)
                {
                    AuditTrailRepository.InsertAuditTrail(lstAudCustSetupDetail, custClientRel.CustomerSetups.FirstOrDefault(), ipAddress, custClientRel.CustomerSetups.FirstOrDefault().Id, 10);
                    AuditTrailRepository.InsertAuditTrail(lstAudCustClientDetail, custClientRel.CustomerClientCreditInsurances.FirstOrDefault(), ipAddress, custClientRel.CustomerClientCreditInsurances.FirstOrDefault().Id, 12);

                }

                // Id is the value that Repository.Save returned.
                return new ResponseModel() { Id = newId, Message = "Customer Client Relationship " + (nOldId == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
            }



        }



        public CustomerClientRelationshipModel GetCustClientDetail(int id)
        {
            return Repository.GetCustClientDetail(id);
        }
    }
}
