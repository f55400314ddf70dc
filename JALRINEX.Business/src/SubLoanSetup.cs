/*
 * Saves sub-loan setups with generated numbers, schedule dates and audit records, and loads a
 * setup with the lookup lists its edit form needs. Save fixes the sub-loan number first, then
 * builds the entity and attaches any settlement and interest-due dates. It then reads the audit
 * baseline, saves, and writes insert audits for new records last. GetById and GetSubloanSetupbyId
 * rebuild the model, loading stored dates only for Participation setups and picking the settlement
 * and interest-due entries out of them. The remaining methods pass repository results through or
 * turn enums and integer ranges into value/text lookups.
 */
#region Using Directives

using System.Collections.Generic;
using System;
using System.Linq;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Net;

#endregion

namespace JALRINEX.Business
{
    public class SubLoanSetupBusiness : BaseBusiness, ISubLoanSetup
    {
        public ISubLoanSetupRepository Repository { get; set; }

        public ISubLoanSetupDateRepository DateRepository { get; set; }

        public ILoanType LoanType { get; set; }

        public IParticipantSetup ParticipantSetup { get; set; }

        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }

        public SubLoanSetupBusiness(ISubLoanSetupRepository repository, ISubLoanSetupDateRepository dateRepository,
            IWorkFlowTransactionRepository workFlowRepository, ILoanType loanType,
            IParticipantSetup participantSetup,
            IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            Repository = repository;
            // The workflow repository is set on the injected setup repository and is not kept on
            // this object. The audit repositories serve Save's before and after audit records.
            repository.WorkFlowRepository = workFlowRepository;
            DateRepository = dateRepository;
            LoanType = loanType;
            ParticipantSetup = participantSetup;
            AuditTrailRepository = auditTrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        public ResponseModel Save(SubLoanSetupModel subLoanSetup)
        {
            // Only a new setup (Id 0) gets a generated number; the incoming SubLoanNo serves as
            // the base whose last character is replaced. For Participation the participant loan
            // type id is passed, and .Value throws InvalidOperationException when it is null;
            // other types pass 0. This must run before the mapper below, because ParticipantLoanNo
            // is built from the updated SubLoanNo.
            subLoanSetup.SubLoanNo = subLoanSetup.Id == 0
                ? this.GetSubLoanNo(subLoanSetup.SubLoanNo, subLoanSetup.ClientId, subLoanSetup.SubLoanType,
                    subLoanSetup.SubLoanType == (int) GlobalEnums.SubLoanType.Participation
                        ? subLoanSetup.ParticipantLoanTypeId.Value
                        : 0)
                : subLoanSetup.SubLoanNo;

            // Each map gets its own configuration, used for this save only. UseValue is resolved
            // here, so CreatedOn and ParticipantLoanNo are fixed for this save.
            var setupMapper = new MapperConfiguration(x =>
            {
                // GetParticipantNo therefore runs once, while this configuration is built, and
                // reads the SubLoanNo assigned above. Setups that are not Participation store an
                // empty ParticipantLoanNo.
                x.CreateMap<SubLoanSetupModel, Models.SubLoanSetup>()
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.ParticipantLoanNo,
                        y =>
                            y.UseValue(subLoanSetup.SubLoanType == (int) GlobalEnums.SubLoanType.Participation
                                ? this.GetParticipantNo(subLoanSetup.ClientId, subLoanSetup.SubLoanNo)
                                : string.Empty));
            }).CreateMapper();
            var @new = setupMapper.Map<SubLoanSetupModel, Models.SubLoanSetup>(subLoanSetup, new Models.SubLoanSetup());

            // A separate configuration for the schedule dates. The setup map above has already
            // been applied to @new.
            var dateMapper = new MapperConfiguration(x =>
            {
                // For a new setup this SubLoanSetupId is 0. The date rows reach the store with
                // their parent through @new.SubLoanSetupDates.
                x.CreateMap<SubLoanSetupDateModel, SubLoanSetupDate>()
                    .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                    .ForMember(y => y.SubLoanSetupId, y => y.UseValue(subLoanSetup.Id));
            }).CreateMapper();
            // Each date is optional and a null one is skipped, so a setup carries zero, one or two
            // date rows.
            if (subLoanSetup.SubLoanInterestDueDate != null)
            {
                var subLoanSetupDateModel = dateMapper.Map<SubLoanSetupDateModel, SubLoanSetupDate>(subLoanSetup.SubLoanInterestDueDate, new SubLoanSetupDate());
                @new.SubLoanSetupDates.Add(subLoanSetupDateModel);
            }
            if (subLoanSetup.SubLoanSetupSettlementDate != null)
            {
                var subLoanSetupDateModel = dateMapper.Map<SubLoanSetupDateModel, SubLoanSetupDate>(subLoanSetup.SubLoanSetupSettlementDate, new SubLoanSetupDate());
                @new.SubLoanSetupDates.Add(subLoanSetupDateModel);
            }
            
            // Takes the first address that the local host name resolves to, which is the machine
            // running this code; it is recorded with each audit entry.
            var userIp =
                        Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
            // The stored values are read before Repository.Save so an update audit can compare old
            // against new. They are read for new records too, but are used only in the update
            // branches.
            var beforesubLoan = AuditTrailRepository.GetSubLoanValue(@new);
            IEnumerable<AuditDetail> subloanDetail = AuditDetailRepository.getAuditDetail((int)GlobalEnums.AuditHeader.SubLoan_Client);
            IEnumerable<AuditDetail> participantDetail = AuditDetailRepository.getAuditDetail((int)GlobalEnums.AuditHeader.SubLoan_Participant);
            // value selects the insert audit to write after the save: 0 for none (updates), 1 for
            // client sub-loan, 2 for participant sub-loan. A negative Id matches no branch below
            // and gets no audit.
            var value = 0;
            // Updates are audited before saving, while the previous values can still be read, and
            // each sub-loan type uses its own audit header and detail list.
            if (@new.Id > 0 && @new.SubLoanType != (int)GlobalEnums.SubLoanType.Participation)
            {
                AuditTrailRepository.SaveAuditTrail(subloanDetail, beforesubLoan, @new, userIp, @new.Id, (int)GlobalEnums.AuditHeader.SubLoan_Client);
            }
            else if (@new.Id == 0 && @new.SubLoanType != (int)GlobalEnums.SubLoanType.Participation)
            {
                value = 1;
            }
            if (@new.Id > 0 && @new.SubLoanType == (int)GlobalEnums.SubLoanType.Participation)
            {
                AuditTrailRepository.SaveAuditTrail(participantDetail, beforesubLoan, @new, userIp, @new.Id, (int)GlobalEnums.AuditHeader.SubLoan_Participant);
            }
            else if (@new.Id == 0 && @new.SubLoanType == (int)GlobalEnums.SubLoanType.Participation)
            {
                value = 2;
            }

            // Save receives the entity with its attached dates plus the mapped eligibility
            // criteria. Its integer result is used as the record id in the client insert audit.
            var result = Repository.Save(@new, EntityMapper.Map(subLoanSetup.EligibilityCriteria));

            if (value == 1)
            {
                AuditTrailRepository.InsertAuditTrail(subloanDetail, @new, userIp, result, (int)GlobalEnums.AuditHeader.SubLoan_Client);
            }
            // The participant insert audit passes @new.Id instead of the Save result.
            if (value == 2)
            {
                AuditTrailRepository.InsertAuditTrail(participantDetail, @new, userIp, @new.Id, (int)GlobalEnums.AuditHeader.SubLoan_Participant);
            }            

            // The response Id is always 0 here. The message follows the incoming Id: Saved for 0,
            // Updated otherwise.
            return new ResponseModel()
            {
                Id = 0,
                Message = "Sub Loan Setup " + (
                    subLoanSetup.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = (int) GlobalEnums.TransactionStatus.Success
            };
        }

        public IEnumerable<SubLoanSetupModel> GetSubLoanSetupList()
        {
            // This projection is deferred. It maps a null ParticipantId to 0 and leaves out
            // SubLoanNo, the date rows and other fields that GetById fills.
            return Repository.GetSubLoanSetupList().Select(subLoanSetup => new SubLoanSetupModel()
            {
                Id = subLoanSetup.Id,
                ClientId = subLoanSetup.ClientId,
                SubLoanType = subLoanSetup.SubLoanType,
                LineCreditLimit = subLoanSetup.LineCreditLimit,
                AdvanceRate = subLoanSetup.AdvanceRate,
                InterestRate = subLoanSetup.InterestRate,
                InterestRateType = subLoanSetup.InterestRateType,
                MinimumInterestRate = subLoanSetup.MinimumInterestRate,
                MinimumInterestFee = subLoanSetup.MinimumInterestFee,
                InterestFeeType = subLoanSetup.InterestFeeType,
                CollateralType = subLoanSetup.CollateralType,
                ParticipantId = subLoanSetup.ParticipantId ?? 0,
                ParticipantLoanTypeId = subLoanSetup.ParticipantLoanTypeId,
                ParticipantLoanNo = subLoanSetup.ParticipantLoanNo,
                SettlementDate = subLoanSetup.SettlementDate,
                InterestDueDate = subLoanSetup.InterestDueDate,
                MaturityDate = subLoanSetup.MaturityDate,
                WorkFlowRuleId = subLoanSetup.WorkFlowRuleId,
                IsActive = subLoanSetup.IsActive,
                CreatedBy = subLoanSetup.CreatedBy
            });
        }

        public IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId)
        {
            return Repository.GetSubLoanLookupbyClient(clientId);
        }

        public ResultModel GetSubloanSetupbyId(int id)
        {
            // A missing id leaves Data null, but the lookups are still filled.
            var subLoanSetupModel = GetById(id);
            var resultModel = new ResultModel
            {
                Data = subLoanSetupModel
            };
            // Each enum lookup uses the enum's integer as value and its description as text. These
            // are deferred Select sequences that are evaluated when enumerated.
            resultModel.Lookups.Add("LoanType", LoanType.GetLoanTypeListForLookup((int) GlobalEnums.LoanTypeCategory.Loan));
            resultModel.Lookups.Add("InterestRateType", Enum.GetValues(typeof (GlobalEnums.InterestRateType))
                .Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                }));
            resultModel.Lookups.Add("MinimumInterestFeeType", Enum.GetValues(typeof (GlobalEnums.MinimumInterestFeeType))
                .Cast<GlobalEnums.MinimumInterestFeeType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                }));
            // The participant sub-loan list is added only for an existing Participation setup, so
            // in every other case the key is absent.
            if (subLoanSetupModel!=null && subLoanSetupModel.SubLoanType == (int) GlobalEnums.SubLoanType.Participation)
            {
                resultModel.Lookups.Add("ParticipantSubLoan",
                    this.GetParticipantSubLoanNo(subLoanSetupModel.ClientId));
            }
            resultModel.Lookups.Add("ParticipantList", ParticipantSetup.GetParticipantLookup());
            resultModel.Lookups.Add("InterestCalDaysList", Enum.GetValues(typeof(GlobalEnums.InterestCalcDays))
                .Cast<GlobalEnums.InterestCalcDays>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                }));
            resultModel.Lookups.Add("CollectionDaysTypeList", Enum.GetValues(typeof(GlobalEnums.CollectionDaysType))
               .Cast<GlobalEnums.CollectionDaysType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                }));
            return resultModel;
        }

        public IEnumerable<BaseLookup> GetSubLoanTypeListForLookup()
        {
            // Sub-loan types are the loan types of the Loan category (SubLoanSetup.SubLoanType holds a LoanType Id).
            return LoanType.GetLoanTypeListForLookup((int)GlobalEnums.LoanTypeCategory.Loan);
        }

        public IEnumerable<BaseLookup> GetInterestRateTypeLookup()
        {
            return Enum.GetValues(typeof(GlobalEnums.InterestRateType))
                .Cast<GlobalEnums.InterestRateType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                });
        }

        public IEnumerable<BaseLookup> GetMinimumInterestFeeTypeLookup()
        {
            return Enum.GetValues(typeof(GlobalEnums.MinimumInterestFeeType))
                .Cast<GlobalEnums.MinimumInterestFeeType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                });
        }

        public SubLoanSetupDateLookupModel GetSubLoanSetupDateLookup()
        {
            // Every integer range starts at 1: reminders 1 to 10, months 1 to 12, month days 1 to
            // 31, weeks 1 to 53, and month days 1 to 31 plus a 32nd entry labelled last. Week days
            // use the enum name as text instead of its description.
            return new SubLoanSetupDateLookupModel()
            {
                ReminderList = this.GetIntList(10),
                MonthList = this.GetIntList(12),
                MonthDaysList = this.GetIntList(31),
                WeekList = this.GetIntList(53),
                MonthDaysListwithLast = this.GetIntList(32),
                HowOften = Enum.GetValues(typeof(GlobalEnums.SettelmentType)).Cast<GlobalEnums.SettelmentType>().Select(x => new BaseLookup
                {
                    text = x.GetDescription(),
                    value = Convert.ToInt32(x).ToString()
                }),
                WeekDaysList = Enum.GetValues(typeof(GlobalEnums.WeekDays)).Cast<GlobalEnums.WeekDays>().Select(x => new BaseLookup
                {
                    text = x.ToString(),
                    value = Convert.ToInt32(x).ToString()
                })
            };
        }

        /// <summary>
        /// Builds count entries numbered from 1, with value and text both set to the number. Only
        /// position 32 gets the text "last", so it appears only when count is at least 32; a count
        /// of 0 or less yields an empty list.
        /// </summary>
        internal IEnumerable<BaseLookup> GetIntList(int count)
        {
            var list = new List<BaseLookup>();
            for (var i = 1; i <= count; i++)
                
                if (i == 32)
                    list.Add(new BaseLookup { value = i.ToString(), text = "last"});
                else
                {
                    list.Add(new BaseLookup {value = i.ToString(), text = i.ToString()});
                }
                return list;
        }

        public SubLoanSetupModel GetById(int id)
        {
            // Dates are loaded only for a Participation setup; for other types dateSetup stays
            // null and both date properties below are set to null. This keeps SetSubLoanDate from
            // ever receiving a null list.
            var subLoanSetup = Repository.GetById(id);
            var dateSetup = subLoanSetup != null && subLoanSetup.SubLoanType == (int)GlobalEnums.SubLoanType.Participation
                    ? this.GetSubLoanSetupDate(subLoanSetup.Id).ToList()
                    : null;
                if (subLoanSetup != null)
                    return new SubLoanSetupModel
                    {
                        Id = subLoanSetup.Id,
                        ClientId = subLoanSetup.ClientId,
                        SubLoanType = subLoanSetup.SubLoanType,
                        SubLoanNo = subLoanSetup.SubLoanNo,
                        LineCreditLimit = subLoanSetup.LineCreditLimit,
                        AdvanceRate = subLoanSetup.AdvanceRate,
                        InterestRate = subLoanSetup.InterestRate,
                        InterestRateType = subLoanSetup.InterestRateType,
                        MinimumInterestRate = subLoanSetup.MinimumInterestRate,
                        MinimumInterestFee = subLoanSetup.MinimumInterestFee,
                        InterestFeeType = subLoanSetup.InterestFeeType,
                        CollateralType = subLoanSetup.CollateralType,
                        ParticipantId = subLoanSetup.ParticipantId ?? 0,
                        ParticipantLoanTypeId = subLoanSetup.ParticipantLoanTypeId,
                        ParticipantLoanNo = subLoanSetup.ParticipantLoanNo,
                        InterestCalcDays = subLoanSetup.InterestCalcDays,
                        ContractDate = subLoanSetup.ContractDate,
                        SettlementDate = subLoanSetup.SettlementDate,
                        InterestDueDate = subLoanSetup.InterestDueDate,
                        ApprovedDate = subLoanSetup.ApprovedDate,
                        MaturityDate = subLoanSetup.MaturityDate,
                        IsActive = subLoanSetup.IsActive,
                        CreatedBy = subLoanSetup.CreatedBy,
                        SubLoanSetupDateList = dateSetup,
                        CollectionDays = subLoanSetup.CollectionDays,
                        CollectionDaysType = subLoanSetup.CollectionDaysType,
                        CollectedFundsRate = subLoanSetup.CollectedFundsRate,
                        CollectedFundsRateType = subLoanSetup.CollectedFundsRateType,
                        SubLoanSetupSettlementDate = subLoanSetup.SubLoanType == (int) GlobalEnums.SubLoanType.Participation ? this.SetSubLoanDate(dateSetup, (int)GlobalEnums.SubLoanDateType.Settelment) : null,
                        SubLoanInterestDueDate = subLoanSetup.SubLoanType == (int)GlobalEnums.SubLoanType.Participation ? this.SetSubLoanDate(dateSetup, (int)GlobalEnums.SubLoanDateType.InterestDue) : null,
                        WorkFlowRuleId = subLoanSetup.WorkFlowRuleId
                    };
            return null;
        }

        private IEnumerable<SubLoanSetupDateModel> GetSubLoanSetupDate(int subLoanSetupId)
        {
            var subLoanSetupDates = DateRepository.GetSubLoanSetupDateBySubLoan(subLoanSetupId);
            var SubloanSetupDateModelList = new List<SubLoanSetupDateModel>();
            foreach(var subLoanSetupDate in subLoanSetupDates)
            {
                SubloanSetupDateModelList.Add(EntityMapper.Map(subLoanSetupDate));
            }
            return SubloanSetupDateModelList;
        }

        /// <summary>
        /// Returns the first row whose DateType equals type. With no match it returns a new, empty
        /// model, never null.
        /// </summary>
        private SubLoanSetupDateModel SetSubLoanDate(List<SubLoanSetupDateModel> dateModel, int type)
        {
            var subloanDateModel = new SubLoanSetupDateModel();
            foreach(var date in dateModel)
            {
                if (date.DateType == type)
                {
                    subloanDateModel = date;
                    break;
                }
            }
            return subloanDateModel;
        }
        /// <summary>
        /// Joins the first 3 characters of the sub-loan number, 5 characters of the repository
        /// value starting at index 3, a dash, and the rest of the sub-loan number. Example:
        /// "ABC123" with repository value "XYZ45678" gives "ABC" + "45678" + "-" + "123" =
        /// "ABC45678-123". Substring throws unless the sub-loan number has at least 3 characters
        /// and the repository value at least 8.
        /// </summary>
        private string GetParticipantNo(int clientId, string participantNo)
        {
            var subLoanNo = Repository.GetParticipantNo(clientId);
            return participantNo.Substring(0, 3) + subLoanNo.Substring(3, 5) + "-" + participantNo.Substring(3);
        }

        /// <summary>
        /// Drops the last character of loanNo and appends the next sequence number: the number
        /// after the last dash in the repository's value plus 1, or 1 when that value is null or
        /// blank. Example: loanNo "LN-1" with repository value "LN-12" gives "LN-" + 13 = "LN-13".
        /// An empty loanNo makes Remove throw, and a non-numeric last segment makes int.Parse
        /// throw.
        /// </summary>
        private string GetSubLoanNo(string loanNo, int clientId, int subLoanTypeId, int subLoanSetupId)
        {
            var subLoanNo = Repository.GetSubLoanNo(clientId, subLoanTypeId,  subLoanSetupId);
            return !string.IsNullOrWhiteSpace(subLoanNo) ? loanNo.Remove(loanNo.Length - 1) + (int.Parse(subLoanNo.Split('-').Last()) + 1) : loanNo.Remove(loanNo.Length - 1) + "1";
        }
        public IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId)
        {
            return Repository.GetParticipantSubLoanNo(clientId); 
        }
    }
}
