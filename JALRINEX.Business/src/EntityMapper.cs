/*
 * Converts between the screen and service models and the repository entities for users, clients,
 * owners, setup records, pricing, customers, orders, assignments and invoices, one static Map
 * overload per direction and type. Each overload builds a new target object and copies fields
 * across, renaming properties that differ between the two shapes and turning boolean flags into
 * the 0 or 1 integers the entities store, and back with a "greater than zero" test. Every
 * model-to-entity overload stamps CreatedOn with the current time, except those for Assignment and
 * Invoice, which copy it from the model. Some overloads return null for a null argument, while
 * others read members straight away and need a non-null argument. No state is shared, so the calls
 * don't depend on one another and can run in any order.
 */
namespace JALRINEX.Business
{
    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JALRINEX.Common;
    using JALRINEX.Repository;

    #region EntityMapper

    /// <summary>
    /// Holds only static methods and no fields, and being internal it is visible only inside this
    /// assembly. Every overload is named Map, so the compiler picks one by the static type of the
    /// argument. A bare null literal matches several overloads and won't compile, so callers pass a
    /// typed variable. Defaults chosen here, such as fixed type codes, substituted values and
    /// timestamps, decide what reaches storage, so changing one changes what is saved.
    /// </summary>
    internal class EntityMapper
    {
        #region User ##################

        /// <summary>
        /// Returns null for a null entity, so callers can pass the result of a lookup that found
        /// nothing. The entity's LoginName is exposed as the model's UserName. No audit fields
        /// (CreatedBy, CreatedOn) or type and group fields are carried to the model.
        /// </summary>
        internal static UserLiteModel Map(User user)
        {
            // The stored password is not copied into the screen model.
            return user == null ? null : new UserLiteModel
            {
                Id = user.Id,
                Name = user.Name,
                Email = user.Email,
                Phone = user.Phone,
                UserName = user.LoginName,
                Password = null,
                Extn = user.Extn
            };
        }

        /// <summary>
        /// Builds a user entity from the lite model and returns null for a null model. Fields the
        /// model doesn't hold are given fixed values. GroupId is set to 0, and both timestamps are
        /// taken from the clock, so any UserType or group a caller wants must be set on the
        /// returned entity afterwards. UserName goes back into LoginName, and Password is taken as
        /// the model holds it.
        /// </summary>
        internal static User Map(UserLiteModel userLiteModel)
        {
            // CreatedOn and LastLoginUpdateDate each read DateTimeOffset.Now separately, so the
            // two values can differ by a few ticks. They carry the local offset of the machine
            // running the code.
            return userLiteModel == null ? null : new User
            {
                Id = userLiteModel.Id,
                Name = userLiteModel.Name,
                Email = userLiteModel.Email,
                Phone = userLiteModel.Phone,
                LoginName = userLiteModel.UserName,
                Password = userLiteModel.Password,
                Extn = userLiteModel.Extn,
                UserType = 1,//Default User
                GroupId = 0,
                CreatedBy = userLiteModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                LastLoginUpdateDate = DateTimeOffset.Now
            };
        }
        #endregion

        #region CLient ##################
        /// <summary>
        /// Maps Client Detail Model to Client Detail Entity
        /// </summary>
        /// <param name="clientDetailModel">Client Detail Model</param>
        /// <returns>Client Detail Entity</returns>
        internal static ClientDetail Map(ClientDetailModel clientDetailModel)
        {
            // Precondition: the model must not be null, since its members are read without a check
            // and a null argument throws NullReferenceException. WorkFlowRuleId falls back to 1
            // when it is missing or zero. A model with WorkFlowRuleId null or 0 gives an entity
            // with 1, and a model with 5 keeps 5. The model's BDOId is stored in the entity's BDO
            // field.
            var client = new ClientDetail
            {
                Id = clientDetailModel.Id,
                CompanyName = clientDetailModel.CompanyName,
                ContactName = clientDetailModel.ContactName,
                Designation = clientDetailModel.Designation,
                Address = clientDetailModel.Address,
                City = clientDetailModel.City,
                State = clientDetailModel.State,
                Zip = clientDetailModel.Zip,
                Phone = clientDetailModel.Phone,
                Fax = clientDetailModel.Fax,
                Email = clientDetailModel.Email,
                Website = clientDetailModel.Website,
                CompanyDesc = clientDetailModel.CompanyDesc,
                Source = clientDetailModel.Source,
                BDO = clientDetailModel.BDOId,
                UnderWriter = clientDetailModel.UnderWriter,
                ArchiveNotes = clientDetailModel.ArchiveNotes,
                WorkFlowRuleId = clientDetailModel.WorkFlowRuleId == null || clientDetailModel.WorkFlowRuleId == 0 ? 1 : clientDetailModel.WorkFlowRuleId,
                ApprovedDate = clientDetailModel.ApprovedDate,
                IsActive = clientDetailModel.IsActive,
                CreatedBy = clientDetailModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
            // IsNotEmail isn't assigned in this direction even though the reverse map reads it. A
            // saved entity built here therefore keeps whatever that property holds when the entity
            // is constructed.
            return client;
        }

        /// <summary>
        /// Maps Client Detail Entity to Client Detail Model
        /// </summary>
        /// <param name="client">Client Detail Entity.</param>
        /// <returns>Client Detail Model</returns>
        internal static ClientDetailModel Map(ClientDetail client)
        {
            // Returns null for a null entity. WorkFlowRuleId is copied as stored, with no default
            // applied in this direction, and BDO becomes BDOId. CreatedBy and CreatedOn are not
            // carried to the model.
            return client == null ? null : new ClientDetailModel
            {
                Id = client.Id,
                CompanyName = client.CompanyName,
                ContactName = client.ContactName,
                Designation = client.Designation,
                Address = client.Address,
                City = client.City,
                State = client.State,
                Zip = client.Zip,
                Phone = client.Phone,
                Fax = client.Fax,
                Email = client.Email,
                Website = client.Website,
                CompanyDesc = client.CompanyDesc,
                Source = client.Source,
                BDOId = client.BDO,
                UnderWriter = client.UnderWriter,
                ArchiveNotes = client.ArchiveNotes,
                ApprovedDate = client.ApprovedDate,
                IsActive = client.IsActive,
                WorkFlowRuleId = client.WorkFlowRuleId,
                IsNotEmail = client.IsNotEmail
            };
        }

        /// <summary>
        /// Mapping Coorporate Info Model to Corporate Info Entity.
        /// </summary>
        /// <param name="corporateInfoModel">COrporate Info Model.</param>
        /// <returns>CorporateInfo Entity.</returns>
        internal static CorporateInfo Map(CorporateInfoModel corporateInfoModel)
        {
            // Precondition: the model must be non-null, because it is read without a check. All
            // financing and tax fields are copied one to one under the same names, including the
            // Isoutstanding and IsLienFiledForpastDueTaxes spellings shared by both types.
            // CreatedOn is set from the clock, not from the model.
            return new CorporateInfo
            {
                Id = corporateInfoModel.Id,
                ClientId = corporateInfoModel.ClientId,
                LegalName = corporateInfoModel.LegalName,
                DBA = corporateInfoModel.DBA,
                CompanyType = corporateInfoModel.CompanyType,
                DateBusinessStarted = corporateInfoModel.DateBusinessStarted,
                StateIncorporation = corporateInfoModel.StateIncorporation,
                DateIncorporation = corporateInfoModel.DateIncorporation,
                FederalTaxIDNo = corporateInfoModel.FederalTaxIDNo,
                Isoutstanding = corporateInfoModel.Isoutstanding,
                Lender = corporateInfoModel.Lender,
                Collateral = corporateInfoModel.Collateral,
                OutstandingAmount = corporateInfoModel.OutstandingAmount,
                PersonalGuaranty = corporateInfoModel.PersonalGuaranty,
                IsFactoredReceivables = corporateInfoModel.IsFactoredReceivables,
                ReceivableCompanyName = corporateInfoModel.ReceivableCompanyName,
                IsFinancing = corporateInfoModel.IsFinancing,
                ARFactoredAmount = corporateInfoModel.ARFactoredAmount,
                OtherTypesOfFinancing = corporateInfoModel.OtherTypesOfFinancing,
                IsPastDueTaxes = corporateInfoModel.IsPastDueTaxes,
                IsLienFiledForpastDueTaxes = corporateInfoModel.IsLienFiledForpastDueTaxes,
                IsActive = corporateInfoModel.IsActive,
                CreatedBy = corporateInfoModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }

        /// <summary>
        /// Mapping Corporate Info Entity to Corporate Info Model.
        /// </summary>
        /// <param name="corporateInfo">Corporate Info Entity.</param>
        /// <returns>Corporate Info Model.</returns>
        internal static CorporateInfoModel Map(CorporateInfo corporateInfo)
        {
            // Returns null for a null entity. IsActive, CreatedBy and CreatedOn are not copied
            // back, so a model produced here and mapped forward again takes IsActive and CreatedBy
            // from whatever the caller sets on the model.
            return corporateInfo == null ? null : new CorporateInfoModel
            {
                Id = corporateInfo.Id,
                ClientId = corporateInfo.ClientId,
                LegalName = corporateInfo.LegalName,
                DBA = corporateInfo.DBA,
                CompanyType = corporateInfo.CompanyType,
                DateBusinessStarted = corporateInfo.DateBusinessStarted,
                StateIncorporation = corporateInfo.StateIncorporation,
                DateIncorporation = corporateInfo.DateIncorporation,
                FederalTaxIDNo = corporateInfo.FederalTaxIDNo,
                Isoutstanding = corporateInfo.Isoutstanding,
                Lender = corporateInfo.Lender,
                Collateral = corporateInfo.Collateral,
                OutstandingAmount = corporateInfo.OutstandingAmount,
                PersonalGuaranty = corporateInfo.PersonalGuaranty,
                IsFactoredReceivables = corporateInfo.IsFactoredReceivables,
                ReceivableCompanyName = corporateInfo.ReceivableCompanyName,
                IsFinancing = corporateInfo.IsFinancing,
                ARFactoredAmount = corporateInfo.ARFactoredAmount,
                OtherTypesOfFinancing = corporateInfo.OtherTypesOfFinancing,
                IsPastDueTaxes = corporateInfo.IsPastDueTaxes,
                IsLienFiledForpastDueTaxes = corporateInfo.IsLienFiledForpastDueTaxes
            };
        }
        #endregion

        #region State ##################
        /// <summary>
        /// Maps state entity to its corresponding state model
        /// </summary>
        /// <param name="state">state entity</param>
        /// <returns>state model </returns>
        internal static StateModel Map(States state)
        {
            // Returns null for a null entity. The integer IsActive becomes lowercase text: 1 gives
            // "true", 0 gives "false", any other positive number such as 2 also gives "true", and
            // a negative number gives "false". The model's IsActive property is not set here, only
            // ActiveText.
            return state == null ? null : new StateModel
            {
                Id = state.Id,
                State = state.State,
                Abbreviation = state.StateAbbreviation,
                ActiveText = state.IsActive > 0 ? "true" : "false",
            };
        }
        /// <summary>
        /// Maps state model to its corresponding state entity
        /// </summary>
        /// <param name="state">state model</param>
        /// <returns>state entity </returns>
        internal static States Map(StateModel state)
        {
            // Returns null for a null model. IsActive is turned into an integer with
            // Convert.ToInt32, reading the model's IsActive and not the ActiveText string the
            // forward map fills. A model created by the forward map and sent straight back
            // therefore does not carry the active flag through ActiveText. StateAbbreviation and
            // Abbreviation are the same value under different names.
            return state == null ? null : new States
            {
                Id = state.Id,
                State = state.State,
                StateAbbreviation = state.Abbreviation,
                CreatedBy = state.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = Convert.ToInt32(state.IsActive)
            };
        }

        /// <summary>
        /// Maps Country entity to its corresponding  Country Model
        /// </summary>
        /// <param name="country">Country entity</param>
        /// <returns>Country model </returns>
        internal static CountryModel Map(Countries country)
        {
            // Returns null for a null entity. Unlike the state mapping, IsActive is copied as is
            // rather than turned into text, so the country model exposes the same active value the
            // entity holds.
            return country == null ? null : new CountryModel
            {
                Id = country.Id,
                Country = country.Country,
                Abbreviation = country.Abbreviation,
                IsActive = country.IsActive
            };
        }

        /// <summary>
        /// Maps Country model to its corresponding Country Entity
        /// </summary>
        /// <param name="country">Country model</param>
        /// <returns>Country entity </returns>
        internal static Countries Map(CountryModel country)
        {
            // Returns null for a null model. CreatedBy comes from the model and CreatedOn from the
            // clock. The other fields keep their names in both directions.
            return country == null ? null : new Countries
            {
                Id = country.Id,
                Country = country.Country,
                Abbreviation = country.Abbreviation,
                CreatedBy = country.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = country.IsActive
            };
        }
        #endregion

        #region OWNER ###################

        /// <summary>
        /// Mapping owner info Model to owner info entity.
        /// </summary>
        /// <param name="ownerInfoModel">Owner info Model.</param>
        /// <returns>Entity.</returns>
        internal static OwnerInfo Map(OwnerInfoModel ownerInfoModel)
        {
            // Precondition: the model must not be null. Zip is stored as Zipcode and Bankruptcy as
            // IsBankruptcy. For the licence image, everything up to and including the first comma
            // is dropped and the rest is Base64-decoded, so "header,payload" decodes only
            // "payload". With no comma, IndexOf returns -1, the +1 makes the start 0, and the
            // whole string is decoded. An empty string decodes to an empty byte array, text that
            // isn't valid Base64 throws FormatException, and a null string leaves the bytes null.
            return new OwnerInfo
            {
                Id = ownerInfoModel.Id,
                ClientId = ownerInfoModel.ClientId,
                Suffix = ownerInfoModel.Suffix,
                FirstName = ownerInfoModel.FirstName,
                MiddleName = ownerInfoModel.MiddleName,
                LastName = ownerInfoModel.LastName,
                DateOfBirth = ownerInfoModel.DateOfBirth,
                Title = ownerInfoModel.Title,
                SSN = ownerInfoModel.SSN,
                Address = ownerInfoModel.Address,
                City = ownerInfoModel.City,
                State = ownerInfoModel.State,
                Zipcode = ownerInfoModel.Zip,
                HomePhone = ownerInfoModel.HomePhone,
                CellPhone = ownerInfoModel.CellPhone,
                Email = ownerInfoModel.Email,
                Ownership = ownerInfoModel.Ownership,
                IsBankruptcy = ownerInfoModel.Bankruptcy,
                CreditScore = ownerInfoModel.CreditScore,
                DateOfCreditScore = ownerInfoModel.DateOfCreditScore,
                DriverLicense = ownerInfoModel.DriverLicense,
                DriverLicenceData = ownerInfoModel.DriverLicenceDataString != null ? Convert.FromBase64String(ownerInfoModel.DriverLicenceDataString.Substring(ownerInfoModel.DriverLicenceDataString.IndexOf(',') + 1)) : null,
                IsEmail = ownerInfoModel.IsEmail,
                IsActive = ownerInfoModel.IsActive,
                CreatedBy = ownerInfoModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }

        /// <summary>
        /// Mapping owner info Entity to owner Info Model.
        /// </summary>
        /// <param name="OwnerInfo">OWner Info.</param>
        /// <returns>Model.</returns>
        internal static OwnerInfoModel Map(OwnerInfo OwnerInfo)
        {
            // Precondition: the entity must not be null, since it is read without a check. Zipcode
            // and IsBankruptcy go back to Zip and Bankruptcy. The licence bytes become plain
            // Base64 with no prefix. The Base64 alphabet has no comma, so feeding this string back
            // through the forward map decodes all of it and yields the same bytes. CreatedBy and
            // CreatedOn are not copied back.
            return new OwnerInfoModel
            {
                Id = OwnerInfo.Id,
                ClientId = OwnerInfo.ClientId,
                Suffix = OwnerInfo.Suffix,
                FirstName = OwnerInfo.FirstName,
                MiddleName = OwnerInfo.MiddleName,
                LastName = OwnerInfo.LastName,
                DateOfBirth = OwnerInfo.DateOfBirth,
                Title = OwnerInfo.Title,
                SSN = OwnerInfo.SSN,
                Address = OwnerInfo.Address,
                City = OwnerInfo.City,
                State = OwnerInfo.State,
                Zip = OwnerInfo.Zipcode,
                HomePhone = OwnerInfo.HomePhone,
                CellPhone = OwnerInfo.CellPhone,
                Email = OwnerInfo.Email,
                Ownership = OwnerInfo.Ownership,
                Bankruptcy = OwnerInfo.IsBankruptcy,
                CreditScore = OwnerInfo.CreditScore,
                DateOfCreditScore = OwnerInfo.DateOfCreditScore,
                DriverLicense = OwnerInfo.DriverLicense,
                DriverLicenceDataString = OwnerInfo.DriverLicenceData != null ? Convert.ToBase64String(OwnerInfo.DriverLicenceData) : null,
                IsActive = OwnerInfo.IsActive,
                IsEmail = OwnerInfo.IsEmail
            };
        }
        #endregion

        #region CLIENT SETUP ####################

        /// <summary>
        /// Maps Master Client Setup Model to its corresponding Entity
        /// </summary>
        /// <param name="MasterClientSetupModel">master client setup model</param>
        /// <returns>client setup entity</returns>
        internal static JALRINEX.Models.MasterClientSetup Map(MasterClientSetupModel MasterClientSetupModel)
        {
            // Precondition: the model must not be null. Several properties are renamed, including
            // AccountExecutive to AccExecutive, AvgInvSize to AvgInvoiceSize and TaxGaurd to
            // TaxGuard, with the spellings used as the types declare them. The three boolean flags
            // are stored as integers: false gives 0, and any other value gives 1, which includes
            // null if the model's property is nullable. For example Recourse true, Notification
            // false and GroupCode true store 1, 0 and 1.
            return new JALRINEX.Models.MasterClientSetup
            {
                Id = MasterClientSetupModel.Id,
                ClientId = MasterClientSetupModel.ClientId,
                AccExecutive = MasterClientSetupModel.AccountExecutive,
                PreviousFactor = MasterClientSetupModel.PreviousFactor,
                LOI = MasterClientSetupModel.LOI,
                UCCDate = MasterClientSetupModel.UCCDate,
                UCCExpirationDate = MasterClientSetupModel.UCCExpirationDate,
                Verification = MasterClientSetupModel.Verification,
                Volume = MasterClientSetupModel.Volume,
                FFRiskRating = MasterClientSetupModel.FFRiskRating,
                AvgInvoiceSize = MasterClientSetupModel.AvgInvSize,
                ClientCreditLimit = MasterClientSetupModel.ClientCreditLimit,
                Industry = MasterClientSetupModel.Industry,
                TaxGuard = MasterClientSetupModel.TaxGaurd,
                TaxGaurdAmount = MasterClientSetupModel.TaxGaurdAmount,
                TaxGaurdDate = MasterClientSetupModel.TaxGaurdDate,
                MasterLoanType = MasterClientSetupModel.MasterLoanType,
                AdvanceRate = MasterClientSetupModel.AdvanceRate,
                ShortPayRule = MasterClientSetupModel.ShortPayRule,
                Ineligibility = MasterClientSetupModel.Ineligibility,
                ClientNo = MasterClientSetupModel.ClientNo,
                ContractDate = MasterClientSetupModel.ContractDate,
                MaturityDate = MasterClientSetupModel.MaturityDate,
                Term = MasterClientSetupModel.Term,
                RenewalNotice = MasterClientSetupModel.RenewalNotice,
                Recourse = MasterClientSetupModel.Recourse == false ? 0 : 1,
                Notification = MasterClientSetupModel.Notification == false ? 0 : 1,
                GroupCode = MasterClientSetupModel.GroupCode == false ? 0 : 1,
                IndustryNAICSCode = MasterClientSetupModel.IndustryNAICSCode,
                CreatedBy = MasterClientSetupModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IndexRefID = MasterClientSetupModel.IndexRefID,
                UniqueID = MasterClientSetupModel.UniqueID
            };
        }

        /// <summary>
        /// Maps Master Client Setup entity to its corresponding Master Client setup model
        /// </summary>
        /// <param name="masterClientSetup">master client setup entity</param>
        /// <returns>client setup model</returns>
        internal static MasterClientSetupModel Map(JALRINEX.Models.MasterClientSetup masterClientSetup)
        {
            // Returns null for a null entity. The three integer flags become booleans by testing
            // for a value above zero: 1 gives true, while 0 or a negative number gives false. This
            // pairs with the forward map, which only ever writes 0 or 1. CreatedBy and CreatedOn
            // are not copied to the model.
            return masterClientSetup == null ? null : new MasterClientSetupModel
            {
                Id = masterClientSetup.Id,
                ClientId = masterClientSetup.ClientId,
                AccountExecutive = masterClientSetup.AccExecutive,
                PreviousFactor = masterClientSetup.PreviousFactor,
                LOI = masterClientSetup.LOI,
                UCCDate = masterClientSetup.UCCDate,
                UCCExpirationDate = masterClientSetup.UCCExpirationDate,
                Verification = masterClientSetup.Verification,
                Volume = masterClientSetup.Volume,
                FFRiskRating = masterClientSetup.FFRiskRating,
                AvgInvSize = masterClientSetup.AvgInvoiceSize,
                ClientCreditLimit = masterClientSetup.ClientCreditLimit,
                Industry = masterClientSetup.Industry,
                TaxGaurd = masterClientSetup.TaxGuard,
                TaxGaurdAmount = masterClientSetup.TaxGaurdAmount,
                TaxGaurdDate = masterClientSetup.TaxGaurdDate,
                MasterLoanType = masterClientSetup.MasterLoanType,
                AdvanceRate = masterClientSetup.AdvanceRate,
                ShortPayRule = masterClientSetup.ShortPayRule,
                Ineligibility = masterClientSetup.Ineligibility,
                ClientNo = masterClientSetup.ClientNo,
                ContractDate = masterClientSetup.ContractDate,
                MaturityDate = masterClientSetup.MaturityDate,
                Term = masterClientSetup.Term,
                RenewalNotice = masterClientSetup.RenewalNotice,
                Recourse = masterClientSetup.Recourse > 0 ? true : false,
                Notification = masterClientSetup.Notification > 0 ? true : false,
                GroupCode = masterClientSetup.GroupCode > 0 ? true : false,
                IndustryNAICSCode = masterClientSetup.IndustryNAICSCode,
                IndexRefID = masterClientSetup.IndexRefID,
                UniqueID = masterClientSetup.UniqueID
            };
        }
        #endregion

        #region BDO ######################

        /// <summary>
        /// Maps BDO entity into BDO model.
        /// </summary>
        /// <param name="bdo">BDO entity.</param>
        /// <param name="sourceList">Sources list.</param>
        /// <returns>BDO Model.</returns>
        internal static BDOModel Map(BDO bdo, IList<Source> sourceList)
        {
            // Needs a non-null entity and source list. The source name is found by matching
            // bdo.SourceId against each source's Id. When several sources share that Id, the first
            // in list order wins. When none matches, First throws InvalidOperationException, and a
            // null list makes it throw ArgumentNullException. IsActive is nullable: null counts as
            // 0 and gives "false", and 1 gives "true".
            return new BDOModel
            {
                Id = bdo.Id,
                SourceName = sourceList.First(x => x.Id == bdo.SourceId).SourceName,
                BDOName = bdo.BDOName,
                ActiveText = bdo.IsActive.GetValueOrDefault() > 0 ? "true" : "false"
            };
        }
        #endregion

        #region CLIENT CONTACT ##########################################

        /// <summary>
        /// mAPS client contact entity to client contact model
        /// </summary>
        /// <param name="clientContact">client contact entity</param>
        /// <returns>client contact model</returns>
        internal static ClientContactModel Map(ClientContact clientContact)
        {
            // Returns null for a null entity. Only identity, name, title, phone and email move to
            // the model. The entity's IsEmail, IsActive and audit fields are left behind, and the
            // reverse map sets them again.
            return clientContact == null ? null : new ClientContactModel
            {
                ClientId = clientContact.ClientId,
                Id = clientContact.Id,
                FirstName = clientContact.FirstName,
                MiddleName = clientContact.MiddleName,
                LastName = clientContact.LastName,
                Title = clientContact.Title,
                Phone = clientContact.Phone,
                Email = clientContact.Email
            };
        }

        /// <summary>
        /// Precondition: the model must not be null, because its members are read without a check.
        /// Whatever the caller wanted, every contact built here gets IsEmail and IsActive set to
        /// true. A caller that needs either flag off has to change it on the returned entity before
        /// saving.
        /// </summary>
        internal static ClientContact Map(ClientContactModel clientContactModel)
        {
            // CreatedBy is taken from the model and CreatedOn from the clock. Id and ClientId are
            // copied unchanged, so the caller decides which existing client the contact belongs
            // to.
            return new ClientContact
            {
                ClientId = clientContactModel.ClientId,
                Id = clientContactModel.Id,
                FirstName = clientContactModel.FirstName,
                MiddleName = clientContactModel.MiddleName,
                LastName = clientContactModel.LastName,
                Title = clientContactModel.Title,
                Phone = clientContactModel.Phone,
                Email = clientContactModel.Email,
                IsEmail = true,
                IsActive = true,
                CreatedBy = clientContactModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        #endregion

        #region Eligibltity Criteria #######################################################
        /// <summary>
        /// map Eligibility criteria entity to eiligibility criteria model
        /// </summary>
        /// <param name="eligibilityCriteria">entity</param>
        /// <returns>model</returns>
        internal static EligibilityCriteriaModel Map(EligiblityCriteria eligibilityCriteria)
        {
            // Returns null for a null entity. The limit, ageing and inventory fields are copied
            // under the same names, including the EligiblityFor spelling the two types share.
            // CreatedBy and CreatedOn are not carried to the model.
            return eligibilityCriteria == null ? null : new EligibilityCriteriaModel
            {
                Id = eligibilityCriteria.Id,
                EligiblityFor = eligibilityCriteria.EligiblityFor,
                EligiblityForId = eligibilityCriteria.EligiblityForId,
                ConcentrationLimit = eligibilityCriteria.ConcentrationLimit,
                DaysInEligible = eligibilityCriteria.DaysInEligible,
                DaysInEligibleType = eligibilityCriteria.DaysInEligibleType,
                CrossAge = eligibilityCriteria.CrossAge,
                RawMaterials = eligibilityCriteria.RawMaterials,
                WorkinProgress = eligibilityCriteria.WorkinProgress,
                DaysOldObsolete = eligibilityCriteria.DaysOldObsolete,
                InTransit = eligibilityCriteria.InTransit,
                Dilution = eligibilityCriteria.Dilution
            };
        }

        /// <summary>
        /// Map Eligibility criteria model to eligibility criteria entity 
        /// </summary>
        /// <param name="eligibilityCriteria">model</param>
        /// <returns>entity</returns>
        internal static EligiblityCriteria Map(EligibilityCriteriaModel eligibilityCriteria)
        {
            // Returns null for a null model. The same fields as the reverse map are copied in a
            // different order, which has no effect on the result. CreatedBy comes from the model
            // and CreatedOn from the clock.
            return eligibilityCriteria == null ? null : new EligiblityCriteria
            {
                Id = eligibilityCriteria.Id,
                EligiblityFor = eligibilityCriteria.EligiblityFor,
                EligiblityForId = eligibilityCriteria.EligiblityForId,
                ConcentrationLimit = eligibilityCriteria.ConcentrationLimit,
                DaysInEligible = eligibilityCriteria.DaysInEligible,
                DaysInEligibleType = eligibilityCriteria.DaysInEligibleType,
                CrossAge = eligibilityCriteria.CrossAge,
                Dilution = eligibilityCriteria.Dilution,
                RawMaterials = eligibilityCriteria.RawMaterials,
                WorkinProgress = eligibilityCriteria.WorkinProgress,
                DaysOldObsolete = eligibilityCriteria.DaysOldObsolete,
                InTransit = eligibilityCriteria.InTransit,
                CreatedBy = eligibilityCriteria.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        #endregion

        #region Participant ########################################################
        /// <summary>
        /// Precondition: the model must not be null. The model's lowercase participantId becomes
        /// the entity's Id. IsActive and CreatedBy come from the model, and CreatedOn comes from
        /// the clock.
        /// </summary>
        internal static Participant Map(ParticipantModel participantModel)
        {
            return new Participant
            {
                Id = participantModel.participantId,
                ParticipantName = participantModel.ParticipantName,
                ParticipantDBA = participantModel.ParticipantDBA,
                Address = participantModel.Address,
                City = participantModel.City,
                State = participantModel.State,
                Zip = participantModel.Zip,
                Website = participantModel.Website,
                IsActive = participantModel.IsActive,
                CreatedBy = participantModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        /// <summary>
        /// Precondition: the entity must not be null, since it is read without a check. Id goes
        /// back into participantId. IsActive, CreatedBy and CreatedOn are not copied, so a model
        /// produced here carries only identity, names and address.
        /// </summary>
        internal static ParticipantModel Map(Participant Participant)
        {
            return new ParticipantModel
            {
                participantId = Participant.Id,
                ParticipantName = Participant.ParticipantName,
                ParticipantDBA = Participant.ParticipantDBA,
                Address = Participant.Address,
                City = Participant.City,
                State = Participant.State,
                Zip = Participant.Zip,
                Website = Participant.Website
            };
        }
        #endregion

        #region Participant Contact
        /// <summary>
        /// Precondition: the model must not be null. Two keys are renamed: participantId becomes
        /// ParticipantId, which links the contact to its participant, and participantContactId
        /// becomes the contact's own Id. Mixing these two up would attach the contact to the wrong
        /// record.
        /// </summary>
        internal static ParticipantContact Map(ParticipantContactModel participantContactModel)
        {
            return new ParticipantContact
            {
                ParticipantId = participantContactModel.participantId,
                Id = participantContactModel.participantContactId,
                ContactName = participantContactModel.ContactName,
                ContactTitle = participantContactModel.ContactTitle,
                ContactPhone = participantContactModel.ContactPhone,
                Ext = participantContactModel.Ext,
                ContactFax = participantContactModel.ContactFax,
                ContactEmail = participantContactModel.ContactEmail,
                IsEmail = participantContactModel.IsEmail,
                CreatedBy = participantContactModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = participantContactModel.IsActive
            };
        }
        /// <summary>
        /// Precondition: the entity must not be null. The two keys go back to participantId and
        /// participantContactId. CreatedBy is read through .Value, so an entity whose CreatedBy has
        /// no value makes this throw InvalidOperationException. IsActive is not copied to the
        /// model.
        /// </summary>
        internal static ParticipantContactModel Map(ParticipantContact ParticipantContact)
        {
            return new ParticipantContactModel
            {
                participantId = ParticipantContact.ParticipantId,
                participantContactId = ParticipantContact.Id,
                ContactName = ParticipantContact.ContactName,
                ContactTitle = ParticipantContact.ContactTitle,
                ContactPhone = ParticipantContact.ContactPhone,
                Ext = ParticipantContact.Ext,
                ContactFax = ParticipantContact.ContactFax,
                ContactEmail = ParticipantContact.ContactEmail,
                IsEmail = ParticipantContact.IsEmail,
                CreatedBy = ParticipantContact.CreatedBy.Value
            };
        }
        #endregion

        #region ClientPricing ##################

        /// <summary>
        /// Returns null for a null entity. Several nullable type and day fields fall back to 1 when
        /// empty: InterestRateType, MinimumInterestFeeType, MinCollateralMngmtFeeType,
        /// CollectionDays, CollectionDaysType, CollectedFundsRateType and InterestCalcDays. The
        /// other fields are copied as stored, nulls included. ClientId is not copied to the model,
        /// and CreatedBy is read through .Value, so a pricing row with no CreatedBy throws
        /// InvalidOperationException.
        /// </summary>
        internal static ClientPricingModel Map(Pricing clientPricing)
        {
            // Worked case: an entity with CollectionDays null, InterestCalcDays 30 and
            // InterestRateType null gives a model with CollectionDays 1, InterestCalcDays 30 and
            // InterestRateType 1. Every value that GetValueOrDefault doesn't replace passes
            // through unchanged.
            return clientPricing == null ? null : new ClientPricingModel
            {
                PricingId = clientPricing.Id,
                InterestRate = clientPricing.InterestRate,
                InterestRateType = clientPricing.InterestRateType.GetValueOrDefault(1),
                MinimumInterestRate = clientPricing.MinimumInterestRate,
                MinimumInterestFee = clientPricing.MinimumInterestFee,
                MinimumInterestFeeType = clientPricing.MinimumInterestFeeType.GetValueOrDefault(1),
                FactCommissionRate = clientPricing.FactCommissionRate,
                FactCommissionRate1 = clientPricing.FactCommissionRate1,
                FactCommissionRate2 = clientPricing.FactCommissionRate2,
                FactCommissionRate3 = clientPricing.FactCommissionRate3,
                FactCommissionRate4 = clientPricing.FactCommissionRate4,
                FactCommissionMinRange1 = clientPricing.FactCommissionMinRange1,
                FactCommissionMinRange2 = clientPricing.FactCommissionMinRange2,
                FactCommissionMinRange3 = clientPricing.FactCommissionMinRange3,
                FactCommissionMinRange4 = clientPricing.FactCommissionMinRange4,
                FactCommissionMaxRange1 = clientPricing.FactCommissionMaxRange1,
                FactCommissionMaxRange2 = clientPricing.FactCommissionMaxRange2,
                FactCommissionMaxRange3 = clientPricing.FactCommissionMaxRange3,
                FactCommissionMaxRange4 = clientPricing.FactCommissionMaxRange4,
                MinFactCommissionFee = clientPricing.MinFactCommissionFee,
                MinFactCommissionFeeType = clientPricing.MinFactCommissionFeeType,
                MinFactCommissionCreditRate = clientPricing.MinFactCommissionCreditRate,
                MinFactCommissionCreditDuration = clientPricing.MinFactCommissionCreditDuration,
                CollateralMngmtFee = clientPricing.CollateralMngmtFee,
                CollateralMngmtFeeSales = clientPricing.CollateralMngmtFeeSales,
                MinCollateralMngmtFee = clientPricing.MinCollateralMngmtFee,
                MinCollateralMngmtFeeType = clientPricing.MinCollateralMngmtFeeType.GetValueOrDefault(1),
                AvgInvSurCharge = clientPricing.AvgInvSurCharge,
                AvgInvAmount = clientPricing.AvgInvAmount,
                OverAdvanceRate = clientPricing.OverAdvanceRate,
                OverAdvanceRateType = clientPricing.OverAdvanceRateType,
                OverAdvanceFee = clientPricing.OverAdvanceFee,
                OverAdvanceFeeType = clientPricing.OverAdvanceFeeType,
                CollectionDays = clientPricing.CollectionDays.GetValueOrDefault(1),
                CollectionDaysType = clientPricing.CollectionDaysType.GetValueOrDefault(1),
                CollectedFundsRate = clientPricing.CollectedFundsRate,
                CollectedFundsRateType = clientPricing.CollectedFundsRateType.GetValueOrDefault(1),
                InterestCalcDays = clientPricing.InterestCalcDays.GetValueOrDefault(1),
                AnnualFee = clientPricing.AnnualFee,
                AnnualFeeCreditLimit = clientPricing.AnnualFeeCreditLimit,
                DefaultRate = clientPricing.DefaultRate,
                IsDefaultRate =clientPricing.IsDefaultRate,
                EffectiveDate = clientPricing.EffectiveDate,
                CreatedBy = clientPricing.CreatedBy.Value,
                AccrualFees = clientPricing.AccrualFees
            };
        }

        /// <summary>
        /// Returns null for a null model. Only two fields get defaults in this direction:
        /// CollectionDays falls back to 1, and DefaultRate falls back to new decimal(), which is
        /// 0m. The other type fields pass through, nulls included. A model with InterestRateType
        /// null is therefore stored as null and reads back as 1 through the reverse map.
        /// </summary>
        internal static Pricing Map (ClientPricingModel clientPricing)
        {
            // ClientId comes from the model here, although the reverse map doesn't fill it, so a
            // model loaded from an entity needs ClientId set before it is mapped back. CreatedOn
            // is set from the clock.
            return clientPricing == null ? null : new Pricing
            {
                Id = clientPricing.PricingId,
                ClientId = clientPricing.ClientId,
                InterestRate = clientPricing.InterestRate,
                InterestRateType = clientPricing.InterestRateType,
                MinimumInterestRate = clientPricing.MinimumInterestRate,
                MinimumInterestFee = clientPricing.MinimumInterestFee,
                MinimumInterestFeeType = clientPricing.MinimumInterestFeeType,
                FactCommissionRate = clientPricing.FactCommissionRate,
                FactCommissionRate1 = clientPricing.FactCommissionRate1,
                FactCommissionRate2 = clientPricing.FactCommissionRate2,
                FactCommissionRate3 = clientPricing.FactCommissionRate3,
                FactCommissionRate4 = clientPricing.FactCommissionRate4,
                FactCommissionMinRange1 = clientPricing.FactCommissionMinRange1,
                FactCommissionMinRange2 = clientPricing.FactCommissionMinRange2,
                FactCommissionMinRange3 = clientPricing.FactCommissionMinRange3,
                FactCommissionMinRange4 = clientPricing.FactCommissionMinRange4,
                FactCommissionMaxRange1 = clientPricing.FactCommissionMaxRange1,
                FactCommissionMaxRange2 = clientPricing.FactCommissionMaxRange2,
                FactCommissionMaxRange3 = clientPricing.FactCommissionMaxRange3,
                FactCommissionMaxRange4 = clientPricing.FactCommissionMaxRange4,
                MinFactCommissionFee = clientPricing.MinFactCommissionFee,
                MinFactCommissionFeeType = clientPricing.MinFactCommissionFeeType,
                MinFactCommissionCreditRate = clientPricing.MinFactCommissionCreditRate,
                MinFactCommissionCreditDuration = clientPricing.MinFactCommissionCreditDuration,
                CollateralMngmtFee = clientPricing.CollateralMngmtFee,
                CollateralMngmtFeeSales = clientPricing.CollateralMngmtFeeSales,
                MinCollateralMngmtFee = clientPricing.MinCollateralMngmtFee,
                MinCollateralMngmtFeeType = clientPricing.MinCollateralMngmtFeeType,
                AvgInvSurCharge = clientPricing.AvgInvSurCharge,
                AvgInvAmount = clientPricing.AvgInvAmount,
                OverAdvanceRate = clientPricing.OverAdvanceRate,
                OverAdvanceRateType = clientPricing.OverAdvanceRateType,
                OverAdvanceFee = clientPricing.OverAdvanceFee,
                OverAdvanceFeeType = clientPricing.OverAdvanceFeeType,
                CollectionDays = clientPricing.CollectionDays.GetValueOrDefault(1),
                CollectionDaysType = clientPricing.CollectionDaysType,
                CollectedFundsRate = clientPricing.CollectedFundsRate,
                CollectedFundsRateType = clientPricing.CollectedFundsRateType,
                InterestCalcDays = clientPricing.InterestCalcDays,
                AnnualFee = clientPricing.AnnualFee,
                AnnualFeeCreditLimit = clientPricing.AnnualFeeCreditLimit,
                DefaultRate = clientPricing.DefaultRate.GetValueOrDefault(new decimal()),
                IsDefaultRate = clientPricing.IsDefaultRate,
                EffectiveDate = clientPricing.EffectiveDate,
                CreatedBy = clientPricing.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                AccrualFees = clientPricing.AccrualFees
            };
        }

        
        #endregion
        
        #region SystemMaintenance ##################
        /// <summary>
        /// Returns null for a null model, but PrimeRate and LiborRate are read through .Value. A
        /// model with either rate missing therefore throws InvalidOperationException instead of
        /// saving a null. Month and year fields are copied as given, and CreatedOn is set from the
        /// clock.
        /// </summary>
        internal static SystemMaintenance Map(SystemMaintenanceModel systemMaintenance)
        {
            return systemMaintenance == null ? null : new SystemMaintenance
            {
                Id = systemMaintenance.Id,
                PrimeRate = systemMaintenance.PrimeRate.Value,
                PrimeMonth = systemMaintenance.PrimeMonth,
                PrimeYear = systemMaintenance.PrimeYear,
                LiborRate = systemMaintenance.LiborRate.Value,
                LiborMonth = systemMaintenance.LiborMonth,
                LiborYear = systemMaintenance.LiborYear,
                IsActive = systemMaintenance.IsActive,
                CreatedBy = systemMaintenance.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        #endregion

        #region TradeStyle ##################
        /// <summary>
        /// Returns null for a null entity. The entity's TradeStyleName is exposed as Name, and
        /// IsActive is copied unchanged. Audit fields are not carried to the model.
        /// </summary>
        internal static TradeStyleModel Map(TradeStyle tradeStyle)
        {
            return tradeStyle == null ? null : new TradeStyleModel
            {
                Id = tradeStyle.Id,
                Name = tradeStyle.TradeStyleName,
                IsActive = tradeStyle.IsActive,
            };
        }

        /// <summary>
        /// Precondition: the model must not be null, since it is read without a check. Name goes
        /// back into TradeStyleName, CreatedBy is taken from the model and CreatedOn from the
        /// clock.
        /// </summary>
        internal static TradeStyle Map(TradeStyleModel tradeStyleModel)
        {
            return new TradeStyle
            {
                Id = tradeStyleModel.Id,
                TradeStyleName = tradeStyleModel.Name,
                IsActive = tradeStyleModel.IsActive,
                CreatedBy = tradeStyleModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        #endregion
        #region BankRelationShip ##########################################

        /// <summary>
        /// Precondition: the model must not be null. Properties are renamed: Address becomes
        /// StreetAddress, ABARoutingNo becomes ABARouting, AccountNo becomes AccountNumber and
        /// AttachedDocuments becomes BankRelationshipDocuments. The relationship type names change
        /// case (Relationship to RelationShip). PaymentType false is stored as 0 and any other
        /// value as 1.
        /// </summary>
        internal static BankRelationship Map(BankRelationshipModel BankRelationshipModel)
        {
            // CreatedOn comes from the clock. The other fields, including IsActive and CreatedBy,
            // come straight from the model.
            return new BankRelationship
            {
                Id = BankRelationshipModel.Id,
                BankRelationShipTypeValue = BankRelationshipModel.BankRelationshipTypeValue,
                BankRelationShipTypeId = BankRelationshipModel.BankRelationshipTypeId,
                BankName = BankRelationshipModel.BankName,
                StreetAddress = BankRelationshipModel.Address,
                City = BankRelationshipModel.City,
                State = BankRelationshipModel.State,
                Zip = BankRelationshipModel.Zip,
                ABARouting = BankRelationshipModel.ABARoutingNo,
                CreditTo = BankRelationshipModel.CreditTo,
                AccountNumber = BankRelationshipModel.AccountNo,
                PaymentType = BankRelationshipModel.PaymentType == false ? 0 : 1,
                IsActive= BankRelationshipModel.IsActive,
                BankRelationshipDocuments = BankRelationshipModel.AttachedDocuments,
                CreatedBy = BankRelationshipModel.CreatedBy,
                CreatedOn= DateTimeOffset.Now
            };
        }
        /// <summary>
        /// Precondition: the entity must not be null. PaymentType above zero gives true, and 0 or a
        /// negative number gives false. ABARouting is converted with an explicit int cast, and
        /// CreatedBy is read through .Value, which throws InvalidOperationException when the entity
        /// has no CreatedBy.
        /// </summary>
        internal static BankRelationshipModel Map(BankRelationship BankRelationship)
        {
            return new BankRelationshipModel
            {
                Id = BankRelationship.Id,
                BankRelationshipTypeValue = BankRelationship.BankRelationShipTypeValue,
                BankRelationshipTypeId = BankRelationship.BankRelationShipTypeId,
                BankName = BankRelationship.BankName,
                Address = BankRelationship.StreetAddress,
                City = BankRelationship.City,
                State = BankRelationship.State,
                Zip = BankRelationship.Zip,
                ABARoutingNo = (int)BankRelationship.ABARouting,
                CreditTo = BankRelationship.CreditTo,
                AccountNo = BankRelationship.AccountNumber,
                PaymentType = BankRelationship.PaymentType > 0 ? true : false,
                AttachedDocuments = BankRelationship.BankRelationshipDocuments,
                IsActive = BankRelationship.IsActive,
                CreatedBy = BankRelationship.CreatedBy.Value,
               
            };
        }
        #endregion

        #region SETUPDATE ##################

        /// <summary>
        /// Precondition: the model must not be null, and DaysToRemind must have a value, since
        /// .Value throws InvalidOperationException otherwise. HowOften decides which model fields
        /// are stored. With "1", Week and WeekDay are stored. With any other code, Week becomes 0
        /// and WeekDay takes BiWeekDay. With "3", Month and MonthDay are stored. Otherwise Month
        /// becomes 0 and MonthDay takes FirstDay. MonthDay2 always takes LastDay. SettlementDate
        /// comes from SetSettlementDate.
        /// </summary>
        internal static SubLoanSetupDate Map(SubLoanSetupDateModel dateModel)
        {
            // SettlementDate2 is filled only when HowOften is "6" and is null for every other
            // code. Codes are compared as exact strings, so "06" or " 6" matches none of the
            // cases.
            return new SubLoanSetupDate
            {
                Id=dateModel.Id,
                DateType = dateModel.DateType,
                HowOften = dateModel.HowOften,
                DaysToRemind= dateModel.DaysToRemind.Value,
                StartDate = dateModel.StartDate,
                EndDate = dateModel.EndDate,
                Week = (dateModel.HowOften == "1") ? dateModel.Week : 0,
                WeekDay = (dateModel.HowOften == "1") ? dateModel.WeekDay : dateModel.BiWeekDay,
                Month = (dateModel.HowOften == "3") ? dateModel.Month : 0,
                MonthDay = (dateModel.HowOften == "3") ? dateModel.MonthDay : dateModel.FirstDay,
                MonthDay2 = dateModel.LastDay,
                SettlementDate = SetSettlementDate(dateModel),
                SettlementDate2 = dateModel.HowOften == "6" ? dateModel.SecondSettlementDate : null,
                QuarterlyDates = dateModel.QuarterlyDates,
                CreatedBy = dateModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
            };
        }

        /// <summary>
        /// Precondition: the entity must not be null. One stored column feeds several model fields:
        /// WeekDay fills WeekDay and BiWeekDay, MonthDay fills MonthDay and FirstDay, and
        /// SettlementDate fills AnnualSettlementDate, FirstSettlementDate and FinalSettlementDate.
        /// Whichever HowOften the row has, the field the forward map reads for it is filled.
        /// </summary>
        internal static SubLoanSetupDateModel Map(SubLoanSetupDate dateModel)
        {
            // Round trip: an entity with HowOften "7" and SettlementDate D yields a model whose
            // three settlement fields all hold D. Mapping back, SetSettlementDate picks
            // AnnualSettlementDate, so D is stored again. In the same way, an entity with HowOften
            // "2" and WeekDay 4 gives BiWeekDay 4, which the forward map writes back to WeekDay.
            return new SubLoanSetupDateModel
            {
                Id = dateModel.Id,
                DateType = dateModel.DateType,
                HowOften = dateModel.HowOften,
                DaysToRemind = dateModel.DaysToRemind,
                StartDate = dateModel.StartDate,
                EndDate = dateModel.EndDate,
                Week = dateModel.Week,
                WeekDay = dateModel.WeekDay,
                BiWeekDay = dateModel.WeekDay,
                Month = dateModel.Month,
                MonthDay = dateModel.MonthDay,
                FirstDay = dateModel.MonthDay,
                LastDay = dateModel.MonthDay2,
                AnnualSettlementDate = dateModel.SettlementDate,
                FirstSettlementDate = dateModel.SettlementDate,
                FinalSettlementDate = dateModel.SettlementDate,
                SecondSettlementDate = dateModel.SettlementDate2,
                QuarterlyDates = dateModel.QuarterlyDates,
                CreatedBy = dateModel.CreatedBy            
            };
        }


        /// <summary>
        /// Chooses which model date becomes the entity's SettlementDate, based only on HowOften.
        /// "6" takes FirstSettlementDate, "7" takes AnnualSettlementDate, "8" takes
        /// FinalSettlementDate, and any other code gives null.
        /// </summary>
        private static DateTimeOffset? SetSettlementDate(SubLoanSetupDateModel dateModel)
        {
            // Every branch of the switch below assigns month, default included, so this starting
            // value is replaced before the return.
            DateTimeOffset? month = DateTimeOffset.Now;
            // The switch compares the strings exactly and case-sensitively. A null HowOften
            // matches no case and goes to default, which gives null.
            switch (dateModel.HowOften)
            {
                // With "6" a second date also exists, and Map stores it through SettlementDate2,
                // so "6" is the only code that keeps two settlement dates.
                case "6":
                    month = dateModel.FirstSettlementDate;
                    break;
                // With "7", the annual date stored here is the value the reverse map spreads into
                // all three settlement fields of the model.
                case "7":
                    month = dateModel.AnnualSettlementDate;
                    break;
                // With "8", FinalSettlementDate is used; after a reload it reads back the same
                // stored value.
                case "8":
                    month = dateModel.FinalSettlementDate;
                    break;
                // Every other code, including "1" and "3" which are handled in Map, stores no
                // settlement date.
                default:
                    month = null;
                    break;
            }
            // A null result here means the SettlementDate column is written as null for that row.
            return month;
        }
        #endregion SETUPDATE

        #region CustomerDetails ###################################

        /// <summary>
        /// Precondition: the model must not be null. CustomerType is a boolean on the model and an
        /// integer on the entity: false gives 0 and any other value gives 1. The address, country
        /// and province fields and IsClient are copied unchanged. CreatedOn is set from the clock.
        /// </summary>
        internal static CustomerDetail Map(CustomerDetailModel customerdetailModel)
        {
            return new CustomerDetail
            {
                Id = customerdetailModel.Id,
                CustomerName = customerdetailModel.CustomerName,
                CustomerType = customerdetailModel.CustomerType == false ? 0 : 1,
                Address1 = customerdetailModel.Address1,
                Address2 = customerdetailModel.Address2,
                SuiteNo = customerdetailModel.SuiteNo,
                Country = customerdetailModel.Country,
                City = customerdetailModel.City,
                State = customerdetailModel.State,
                Province = customerdetailModel.Province,
                Zip = customerdetailModel.Zip,
                PostalCode = customerdetailModel.PostalCode,
                Phone = customerdetailModel.Phone,
                CountryCode = customerdetailModel.CountryCode,
                Fax = customerdetailModel.Fax,
                WebSite = customerdetailModel.WebSite,
                CustomerNo = customerdetailModel.CustomerNo,
                CreatedBy = customerdetailModel.CreatedBy,
                IsClient = customerdetailModel.IsClient,
                IsActive=customerdetailModel.IsActive,
                CreatedOn= DateTimeOffset.Now
            };
        }
        #endregion

        #region CustomerCreditInsurance ##########################

        /// <summary>
        /// Precondition: the model must not be null. The model's CustomerType is stored as
        /// RefactorCustomerType. RefactoredCustomerNo has one rule: when Refactored is true and the
        /// number is null, empty or only whitespace, the fixed value "9999999" is written. In every
        /// other case the number passes through as given.
        /// </summary>
        internal static CustomerCreditInsurance Map(CustomerCreditInsuranceModel customerCreditInsuranceModel)
        {
            // Worked cases: Refactored true with RefactoredCustomerNo "" stores "9999999".
            // Refactored true with "12345" stores "12345". Refactored false with null stores null,
            // because the condition needs both a blank number and Refactored set.
            return new CustomerCreditInsurance
            {
                Id = customerCreditInsuranceModel.Id,
                Refactored = customerCreditInsuranceModel.Refactored,
                RefactoredCustomerNo = String.IsNullOrWhiteSpace(customerCreditInsuranceModel.RefactoredCustomerNo) && customerCreditInsuranceModel.Refactored ? "9999999" : customerCreditInsuranceModel.RefactoredCustomerNo,
                ApprovedLimit = customerCreditInsuranceModel.ApprovedLimit,
                LineType = customerCreditInsuranceModel.LineType,
                RefactorCustomerType = customerCreditInsuranceModel.CustomerType,
                Surcharge = customerCreditInsuranceModel.Surcharge,
                SurchargeFee = customerCreditInsuranceModel.SurchargeFee,
                CreditInsured = customerCreditInsuranceModel.CreditInsured,
                CreditInsuranceLimit = customerCreditInsuranceModel.CreditInsuranceLimit,
                InternalCreditLimit = customerCreditInsuranceModel.InternalCreditLimit,
                CreditRating = customerCreditInsuranceModel.CreditRating,
                Notes = customerCreditInsuranceModel.Notes,
                ExpirationDate = customerCreditInsuranceModel.ExpirationDate,
                Statements = customerCreditInsuranceModel.Statements,
                CreatedBy = customerCreditInsuranceModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                AgingTransmission = customerCreditInsuranceModel.AgingTransmission
            };
        }
        #endregion

        #region CustomerClientCreditInsurance ##########################

        /// <summary>
        /// Precondition: the model and its nested Surcharge object must both be non-null, since
        /// SurchargeAgreement and SurchargeFee are read through it. RefactoredCreditCode is stored
        /// as CreditCodeId, and CreatedOn is set from the clock.
        /// </summary>
        internal static CustomerClientCreditInsurance Map(CustomerClientCreditInsuranceModel customerClientCreditInsuranceModel)
        {
            return new CustomerClientCreditInsurance
            {
                Id = customerClientCreditInsuranceModel.Id,
                CustomerClientId = customerClientCreditInsuranceModel.CustomerClientId,
                RefactorClientLimit = customerClientCreditInsuranceModel.RefactorClientLimit,
                SurchargeAgreement = customerClientCreditInsuranceModel.Surcharge.SurchargeAgreement,
                CreditCodeId = customerClientCreditInsuranceModel.RefactoredCreditCode,
                SurchargeFee = customerClientCreditInsuranceModel.Surcharge.SurchargeFee,
                CreatedBy= customerClientCreditInsuranceModel.CreatedBy,
                CreatedOn=DateTimeOffset.Now
            };
        }
        #endregion

        #region CustomerBilling ##########################
        /// <summary>
        /// Precondition: the model must not be null. The billing address is copied field for field
        /// and keyed by CustomerClientId, so the caller must set that key for the address to attach
        /// to the right customer and client pair.
        /// </summary>
        internal static CustomerBillingInfo Map(CustomerBillingInfoModel customerBillingModel)
        {
            return new CustomerBillingInfo
            {
                Id = customerBillingModel.Id,
                CustomerClientId = customerBillingModel.CustomerClientId,
                CustomerDBA = customerBillingModel.CustomerDBA,
                Address1 = customerBillingModel.Address1,
                Address2 = customerBillingModel.Address2,
                SuiteNo=customerBillingModel.SuiteNo,
                Country = customerBillingModel.Country,
                City = customerBillingModel.City,
                State = customerBillingModel.State,
                Province = customerBillingModel.Province,
                Zip = customerBillingModel.Zip,
                PostalCode = customerBillingModel.PostalCode,
                CreatedBy = customerBillingModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now
            };
        }
        #endregion

        #region Customer Contact ##########################
        /// <summary>
        /// Precondition: the model must not be null. Both CustomerClientId and CustomerId are
        /// copied, so a contact can carry both keys. ContactFax is stored as Fax. IsEmail is taken
        /// from the model, unlike client contacts, where it is forced to true.
        /// </summary>
        internal static CustomerContact Map(CustomerContactModel customerContactModel)
        {
            return new CustomerContact
            {
                Id = customerContactModel.Id,
                CustomerClientId = customerContactModel.CustomerClientId,
                CustomerId=customerContactModel.CustomerId,
                ContactName = customerContactModel.ContactName,
                ContactTitle = customerContactModel.ContactTitle,
                Phone = customerContactModel.Phone,
                Ext = customerContactModel.Ext,
                CountryCode=customerContactModel.CountryCode,
                Fax=customerContactModel.ContactFax,
                Email = customerContactModel.Email,
                IsEmail = customerContactModel.IsEmail,
                CreatedBy = customerContactModel.CreatedBy,
                CreatedOn=DateTimeOffset.Now
            };
        }
        #endregion

        #region Customer Setup ##########################
        /// <summary>
        /// Precondition: the model must not be null. The model's Terms value is stored as TermsId.
        /// The concentration, credit limit and notice dates and notes are copied unchanged, and
        /// CreatedOn is set from the clock.
        /// </summary>
        internal static CustomerSetup Map(MasterCustomerSetupModel customerSetupModel)
        {
            return new CustomerSetup
            {
                Id = customerSetupModel.Id,
                CustomerClientId = customerSetupModel.CustomerClientId,
                TermsId = customerSetupModel.Terms,
                Concentration = customerSetupModel.Concentration,
                CreditLimit = customerSetupModel.CreditLimit,
                CreditNotes = customerSetupModel.CreditNotes,
                NOASentDate = customerSetupModel.NOASentDate,
                NOAConfirmedDate = customerSetupModel.NOAConfirmedDate,
                NOANotes = customerSetupModel.NOANotes,
                CreatedBy = customerSetupModel.CreatedBy,
                CreatedOn=DateTimeOffset.Now
            };
        }
        #endregion

        #region Customer Relationship ##########################
        /// <summary>
        /// Precondition: the model must not be null, and CustomerId arrives as a string that
        /// int.Parse converts. Null throws ArgumentNullException, text that isn't a number throws
        /// FormatException, and a value outside the int range throws OverflowException.
        /// CustomerCode is stored as CustClientCode.
        /// </summary>
        internal static CustomerClientRelationship Map(CustomerClientRelationshipModel customerClientRelationshipModel)
        {
            // Worked case: CustomerId "42" becomes 42, and " 42 " also parses because int.Parse
            // allows leading and trailing whitespace. "42a" throws FormatException before the
            // entity is built.
            return new CustomerClientRelationship
            {
                Id = customerClientRelationshipModel.Id,
                CustomerId = int.Parse(customerClientRelationshipModel.CustomerId),
                ClientId = customerClientRelationshipModel.ClientId,
                LoanNo = customerClientRelationshipModel.LoanNo,
                CustClientCode = customerClientRelationshipModel.CustomerCode,
                IsActive = customerClientRelationshipModel.IsActive,
                CreatedBy = customerClientRelationshipModel.CreatedBy,
                CreatedOn=DateTimeOffset.Now
            };
        }
        #endregion

        #region Order Details ######################
        /// <summary>
        /// Precondition: the model must not be null. ReasonCode is stored as ReasonCodeId and
        /// TermId as TermsId. The other order fields, including the decision number, are copied
        /// unchanged. CreatedOn is set from the clock.
        /// </summary>
        internal static Order Map(OrderDetailModel orderDetailModel)
        {
            return new Order
            {
                Id = orderDetailModel.Id,
                CustomerId = orderDetailModel.CustomerId,
                ClientId = orderDetailModel.ClientId,
                ReasonCodeId = orderDetailModel.ReasonCode,
                OrdSentToIXRERIA = orderDetailModel.OrdSentToIXRERIA,
                PONumber = orderDetailModel.PONumber,
                ShipDate = orderDetailModel.ShipDate,
                CancelDate = orderDetailModel.CancelDate,
                TermsId = orderDetailModel.TermId,
                ClientLogNo = orderDetailModel.ClientLogNo,
                OrderAmount = orderDetailModel.OrderAmount,
                JALRINEXDecisionNo = orderDetailModel.JALRINEXDecisionNo,
                IsActive = orderDetailModel.IsActive,
                CreatedBy = orderDetailModel.CreatedBy,
                CreatedOn=DateTimeOffset.Now
            };
        }
        #endregion
        #region Assignment Details ##################
        /// <summary>
        /// Precondition: the model must not be null. Unlike most mappers here, CreatedOn is copied
        /// from the model rather than taken from the clock, so the caller sets the creation time.
        /// WorkflowRuleId is copied as given, with none of the fallback to 1 that the client mapper
        /// applies.
        /// </summary>
        internal static Assignment Map( AssignmentModel assgnmodel)
        {
            return new Assignment
            {
                Id = assgnmodel.Id,
                ClientId = assgnmodel.ClientId,
                AssignmentNumber = assgnmodel.AssignmentNumber,
                AssignmentDate = assgnmodel.AssignmentDate,
                WorkFlowRuleId = assgnmodel.WorkflowRuleId,
                TotalAmount = assgnmodel.TotalAmount,
                GrossTotal = assgnmodel.GrossTotal,
                InvoiceSum = assgnmodel.InvoiceSum,
                EligibleSum = assgnmodel.EligibleSum, 
                InEligibleSum = assgnmodel.InEligibleSum,
                CreditMemoSum = assgnmodel.CreditMemoSum,
                Notes = assgnmodel.Notes,
                IsArchive = assgnmodel.IsArchive,
                IsActive = assgnmodel.IsActive,
                CreatedBy = assgnmodel.CreatedBy,
                CreatedOn=assgnmodel.CreatedOn
            };
        }
        #endregion
        /// <summary>
        /// Precondition: the model must not be null. DueDate is stored as InvoiceDueDate, TermId as
        /// TermsId and InEligiblityId as InEligibleId. As with assignments, CreatedOn comes from
        /// the model and not from the clock. AssignmentId links the invoice to its assignment.
        /// </summary>
        internal static Invoice Map( InvoiceModel invmodel )
        {
            return new Invoice
            {
                Id = invmodel.Id,
                CustomerId = invmodel.CustomerId,
                AssignmentId = invmodel.AssignmentId,
                DocumentType = invmodel.DocumentType,
                InvoiceNo = invmodel.InvoiceNo,
                InvoiceDate = invmodel.InvoiceDate,
                InvoiceDueDate = invmodel.DueDate,
                PONumber = invmodel.PONumber,
                TermsId = invmodel.TermId,
                IsEligible = invmodel.IsEligible,
                InEligibleId = invmodel.InEligiblityId,
                InvoiceAmount = invmodel.InvoiceAmount,
                GrossAmount = invmodel.GrossAmount,
                DiscountAmount = invmodel.DiscountAmount,
                IsActive = invmodel.IsActive,
                CreatedBy = invmodel.CreatedBy,
                CreatedOn = invmodel.CreatedOn
            };
        }
    }
    #endregion
}
