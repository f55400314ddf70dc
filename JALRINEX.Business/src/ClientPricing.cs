/*
 * Loads, lists and saves a client's pricing terms. The read methods turn pricing-related enums
 * into BaseLookup lists for drop-downs. Some use EnumExtension.GetDescription for the text and
 * others use the raw member name, and GetClientPricingByClientId pairs five description-based
 * lists with the mapped pricing record. Save maps the incoming model to a Pricing entity and
 * writes an audit record around the repository save. When the model is marked final, Save also
 * asks the client detail repository to finalise the client and may open a workflow transaction.
 * All five repositories arrive through the constructor and are kept in public settable properties.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using GlobalEnums = JALRINEX.Models.GlobalEnums;
using System.Net;

namespace JALRINEX.Business
{
    public class ClientPricing : BaseBusiness, IClientPricing
    {
        public IClientPricingRepository Repository { get; set; }
        public IClientDetailRepository ClientDetailRepository { get; set; }
        public IWorkFlowTransactionRepository WorkflowRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public ClientPricing(IClientPricingRepository repository, IClientDetailRepository clientDetailRepository, IWorkFlowTransactionRepository workflowRepository, IAuditTrailRepository audittrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            this.Repository = repository;
            this.ClientDetailRepository = clientDetailRepository;
            this.WorkflowRepository = workflowRepository;
            this.AuditTrailRepository = audittrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
        }

        /// <summary>
        /// The five lookup lists are LINQ queries that are not materialised, so the enum values are
        /// read only when a caller such as a serializer enumerates them. Each entry's value is the
        /// enum's integer as a string, so a member whose value is 2 becomes "2".
        /// </summary>
        public ResultModel GetClientPricingByClientId(int clientId)
        {
            // The repository result goes through EntityMapper.Map, so the Data field carries a
            // mapped model rather than the repository object.
            var data = this.Repository.GetClientPricingByClientId(clientId);
            return new ResultModel()
            {
                Lookups = {
					{ "RateTypeList", System.Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>()
						.Select(x => new BaseLookup()
						{
							text = EnumExtension.GetDescription(x),
							value = ((int)x).ToString()
						})
					},
					{ "TimeIntervalList", System.Enum.GetValues(typeof(GlobalEnums.MinimumInterestFeeType)).Cast<GlobalEnums.MinimumInterestFeeType>()
						.Select(x => new BaseLookup()
						{
							text = EnumExtension.GetDescription(x),
							value = ((int)x).ToString()
						})
					},
					{ "CollectionDaysTypeList", System.Enum.GetValues(typeof(GlobalEnums.CollectionDaysType)).Cast<GlobalEnums.CollectionDaysType>()
						.Select(x => new BaseLookup()
						{
							text = EnumExtension.GetDescription(x),
							value = ((int)x).ToString()
						})
					},
					{ "AdvanceRateFeeTypeList", System.Enum.GetValues(typeof(GlobalEnums.AdvancRateFeeType)).Cast<GlobalEnums.AdvancRateFeeType>()
						.Select(x => new BaseLookup()
						{
							text = EnumExtension.GetDescription(x),
							value = ((int)x).ToString()
						})
					},
					{ "InterestCalDaysList", System.Enum.GetValues(typeof(GlobalEnums.InterestCalcDays)).Cast<GlobalEnums.InterestCalcDays>()
						.Select(x => new BaseLookup()
						{
							text = EnumExtension.GetDescription(x),
							value = ((int)x).ToString()
						})
					}
				},
                Data = EntityMapper.Map(data)

            };
        }


        public IEnumerable<BaseLookup> GetInterestRateType()
        {
            // The text is x.ToString(), the enum member name, whereas GetPricingLookupList and
            // GetClientPricingByClientId use EnumExtension.GetDescription for the same enum. The
            // two sources can therefore show different labels for one value.
            return System.Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup { text = x.ToString(), value = ((int)x).ToString() });

        }

        public IEnumerable<BaseLookup> GetMinInterestFeeType()
        {
            // Like GetInterestRateType, this labels entries with the member name, not the
            // description text.
            return System.Enum.GetValues(typeof(GlobalEnums.MinimumInterestFeeType)).Cast<GlobalEnums.MinimumInterestFeeType>().Select(x => new BaseLookup { text = x.ToString(), value = ((int)x).ToString() });

        }

        public IEnumerable<BaseLookup> GetMinCollateralMngmtFeeType()
        {
            return null;
        }

        public IEnumerable<BaseLookup> GetCollectionDaysType()
        {
            // Labels come from the member name; the value is the underlying integer as text.
            return System.Enum.GetValues(typeof(GlobalEnums.CollectionDaysType)).Cast<GlobalEnums.CollectionDaysType>().Select(x => new BaseLookup { text = x.ToString(), value = ((int)x).ToString() });
        }

        public IEnumerable<BaseLookup> GetCollectedFundsRateType()
        {
            return null;
        }

        public IEnumerable<BaseLookup> GetInterestCalcDays()
        {
            // Unlike its neighbouring getters, this one labels entries with
            // EnumExtension.GetDescription, matching the InterestCalDaysList used elsewhere in
            // this class.
            return System.Enum.GetValues(typeof(GlobalEnums.InterestCalcDays)).Cast<GlobalEnums.InterestCalcDays>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() });
        }
        public ResponseModel Save(ClientPricingModel clientPricing)
        {
            // The model is mapped to the entity first, because the audit calls below compare and
            // store this Pricing object, not the incoming model.
            Pricing pricing = EntityMapper.Map(clientPricing);
            var id = 0;
            // The same code 1 is passed to getAuditDetail and to both audit trail calls in this
            // method, so the three calls must stay in step.
            var auditDetail = AuditDetailRepository.getAuditDetail(1);
            // The address recorded in the audit trail is the first address that DNS returns for
            // this server's own host name, not the address of the client making the request.
            string ipaddress = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            int auditOption = 0;
            // For an existing record, the old values are read and the change audit is written
            // before Repository.Save. Reading them after the save would return the new values. A
            // negative PricingId takes neither branch, so no audit record is written for it.
            if (clientPricing.PricingId > 0)
            {
                var oldvalues = AuditTrailRepository.GetPricingValue(pricing);
                AuditTrailRepository.SaveAuditTrail(auditDetail, oldvalues, pricing, ipaddress, clientPricing.PricingId, 1);
            }
            else if (clientPricing.PricingId == 0)
            {
                // An insert can only be audited after the save, because the new id it needs comes
                // from the repository; this flag defers that step.
                auditOption = 1;
            }
            // id is the value that Repository.Save returns, and it is the id passed to
            // InsertAuditTrail on inserts.
            id = this.Repository.Save(pricing);
            if (auditOption == 1)
            {
                AuditTrailRepository.InsertAuditTrail(auditDetail, pricing, ipaddress, id, 1);
            }
            // In the final path, id is overwritten by the SaveFinal result, so the response Id
            // below is that result and not the pricing id.
            if (clientPricing.IsFinal)
            {
                id = ClientDetailRepository.SaveFinal(clientPricing.ClientId);
                // A SaveFinal result of 0 returns Status 0 with the MasterClientSetup message. The
                // pricing row and its audit record have already been saved by this point.
                if (id == 0)
                {
                    return new ResponseModel()
                    {
                        Id = id,
                        Message = JALRINEXResources.MasterClientSetup,
                        Status = 0
                    };
                }
                // A result of 1 is reported exactly like a non-final save. Any other value goes on
                // to create a workflow transaction whose WorkFlowForId is that value.
                if (id == 1)
                    return new ResponseModel()
                    {
                        Id = id,
                        Message = "Client Pricing information " + (clientPricing.PricingId == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                        Status = 1
                    };
                // Both timestamps use DateTimeOffset.Now, so they carry the server's local offset.
                WorkFlowTransaction workflow = new WorkFlowTransaction()
                {
                    WorkFlowRuleId = 3,
                    WorkFlowId = 1,
                    WorkFlowForId = id,
                    WorkFlowDate = System.DateTimeOffset.Now,
                    CreatedBy = clientPricing.CreatedBy,
                    CreatedOn = System.DateTimeOffset.Now
                };
                // The workflow is saved after the pricing and finalisation steps, and the caller
                // is then told the record awaits final approval.
                WorkflowRepository.Save(workflow, false);
                return new ResponseModel()
                {
                    Id = id,
                    Message = JALRINEXResources.FinalApproval,
                    Status = 1
                };
            }
            // For a non-final save, the message depends only on whether the incoming PricingId was
            // 0. For example, 0 gives "Client Pricing information " followed by the Saved resource
            // text.
            return new ResponseModel()
            {
                Id = id,
                Message = "Client Pricing information " + (clientPricing.PricingId == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        /// <summary>
        /// This builds the same five description-based lists as the Lookups in
        /// GetClientPricingByClientId, but in typed properties. Changing one set without the other
        /// makes the two screens disagree.
        /// </summary>
        public PricingLookupModel GetPricingLookupList()
        {
            return new PricingLookupModel()
            {
                RateTypeList = System.Enum.GetValues(typeof(GlobalEnums.InterestRateType)).Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() }),
                TimeIntervalList = System.Enum.GetValues(typeof(GlobalEnums.MinimumInterestFeeType)).Cast<GlobalEnums.MinimumInterestFeeType>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() }),
                CollectionDaysTypeList = System.Enum.GetValues(typeof(GlobalEnums.CollectionDaysType)).Cast<GlobalEnums.CollectionDaysType>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() }),
                AdvanceRateFeeTypeList = System.Enum.GetValues(typeof(GlobalEnums.AdvancRateFeeType)).Cast<GlobalEnums.AdvancRateFeeType>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() }),
                InterestCalDaysList = System.Enum.GetValues(typeof(GlobalEnums.InterestCalcDays)).Cast<GlobalEnums.InterestCalcDays>().Select(x => new BaseLookup { text = EnumExtension.GetDescription(x), value = ((int)x).ToString() })
            };
        }
    }
}
