/*
 * Exercises each reference-data service, resolved from the shared test kernel, through the same
 * cycle. A new row is saved and then found in the full list and in the lookup list. A case-changed
 * duplicate must be refused, and a second save under the row's Id must read back changed. Some
 * tests add rules of their own: uniqueness within one source, audit entries written on edits,
 * lookups that drop inactive rows, and one rate row per month. The final test checks the address
 * cleaner's string normalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>The reference-data jobs through the kernel against PostgreSQL.</summary>
    public class ReferenceDataTests
    {
        /// <summary>
        /// Services come from TestEnvironment's kernel, so every call goes through the registered
        /// business and repository implementations and writes to the test database.
        /// </summary>
        private static T Get<T>()
        {
            return TestEnvironment.Get<T>();
        }

        /// <summary>
        /// Prefixed names from TestEnvironment.Unique keep this run's rows apart from rows earlier
        /// runs left behind, which is what lets the tests use Assert.Single on whole lists.
        /// </summary>
        private static string Unique(string prefix)
        {
            return TestEnvironment.Unique(prefix);
        }

        /// <summary>
        /// A refused save comes back as a ResponseModel with Status 0 and an explanatory Message,
        /// not as an exception; accepted saves in this file report Status 1. Checking a fragment of
        /// the message shows which rule refused it.
        /// </summary>
        private static void AssertRefused(ResponseModel response, string message)
        {
            Assert.Equal(0, response.Status);
            Assert.Contains(message, response.Message);
        }

        [Fact]
        public void Country_SavesEditsListsAndRefusesNameOrAbbreviationInAnyCase()
        {
            string name = Unique("Land"), abbreviation = Unique("c");
            // A save without an Id inserts and reports the Saved message; the same Save call with
            // an Id set takes the update path and reports Updated further down.
            Assert.Equal("Country Saved!...", Get<ICountry>().Save(new CountryModel { Country = name, Abbreviation = abbreviation, IsActive = true, CreatedBy = 1 }).Message);
            CountryModel saved = Assert.Single(Get<ICountry>().GetCountryList(), c => c.Country == name);
            // The country lookup carries the row's Id as its value text, so the Id is compared
            // through ToString.
            Assert.Contains(Get<ICountry>().GetCountriesForLookup(), l => l.text == name && l.value == saved.Id.ToString());

            // Each duplicate attempt collides on exactly one field, upper-cased, while the other
            // field is fresh. The two refusals therefore show that name and abbreviation are each
            // checked on their own and without regard to case.
            AssertRefused(Get<ICountry>().Save(new CountryModel { Country = name.ToUpper(), Abbreviation = Unique("c"), IsActive = true }), "country name already exists");
            AssertRefused(Get<ICountry>().Save(new CountryModel { Country = Unique("Land"), Abbreviation = abbreviation.ToUpper(), IsActive = true }), "country abbreviation already exists");

            // Saving under the existing Id with the unchanged abbreviation is accepted, so the
            // abbreviation check leaves out the row being edited.
            Assert.Equal("Country Updated!...", Get<ICountry>().Save(new CountryModel { Id = saved.Id, Country = name + "b", Abbreviation = abbreviation, IsActive = true, CreatedBy = 1 }).Message);
            Assert.Equal(name + "b", Get<ICountry>().GetCountryList().Single(c => c.Id == saved.Id).Country);
        }

        [Fact]
        public void State_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("State"), abbreviation = Unique("s");
            // State saves are judged by Status 1 rather than by message text.
            Assert.Equal(1, Get<IState>().Save(new StateModel { State = name, Abbreviation = abbreviation, IsActive = true, CreatedBy = 1 }).Status);
            StateModel saved = Assert.Single(Get<IState>().GetStateList(), s => s.State == name);
            Assert.True(saved.IsActive);
            // Unlike most lookups here, the state lookup's value is the abbreviation, not the Id.
            Assert.Contains(Get<IState>().GetStatesForLookup(), l => l.text == name && l.value == abbreviation);

            // Both state refusals only need "already exists" in the message, so the name clash and
            // the abbreviation clash may share one message.
            AssertRefused(Get<IState>().Save(new StateModel { State = name.ToUpper(), Abbreviation = Unique("s") }), "already exists");
            AssertRefused(Get<IState>().Save(new StateModel { State = Unique("State"), Abbreviation = abbreviation.ToUpper() }), "already exists");

            // Re-saving the same name and abbreviation under the row's own Id is accepted; the
            // only change is IsActive going false.
            Assert.Equal(1, Get<IState>().Save(new StateModel { Id = saved.Id, State = name, Abbreviation = abbreviation, IsActive = false, CreatedBy = 1 }).Status);
            Assert.False(Get<IState>().GetStateList().Single(s => s.Id == saved.Id).IsActive);
            // The deactivated state remains in GetStateList but drops out of the lookup.
            Assert.DoesNotContain(Get<IState>().GetStatesForLookup(), l => l.text == name);
        }

        [Fact]
        public void CompanyType_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("Corp");
            // Company types report their result by message text: "Company Type Saved!..." for an
            // insert and a message containing "Updated" for an edit.
            Assert.Equal("Company Type Saved!...", Get<ICompanyType>().Save(new CompanyTypeModel { Name = name, IsActive = true, CreatedBy = 1 }).Message);
            CompanyTypeModel saved = Assert.Single(Get<ICompanyType>().GetCompanyTypeList(), c => c.Name == name);
            Assert.Contains(Get<ICompanyType>().GetCompanyTypeListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<ICompanyType>().Save(new CompanyTypeModel { Name = name.ToUpper(), IsActive = true }), "");

            // Renaming by appending "b" under the same Id must not be taken for a duplicate of the
            // row's old name.
            Assert.Contains("Updated", Get<ICompanyType>().Save(new CompanyTypeModel { Id = saved.Id, Name = name + "b", IsActive = true, CreatedBy = 1 }).Message);
            Assert.Equal(name + "b", Get<ICompanyType>().GetCompanyTypeList().Single(c => c.Id == saved.Id).Name);
        }

        [Fact]
        public void Industry_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("Trade");
            Assert.Equal("Industry Type Saved!...", Get<IIndustry>().Save(new IndustryModel { Name = name, IsActive = true, CreatedBy = 1 }).Message);
            IndustryModel saved = Assert.Single(Get<IIndustry>().GetIndustryList(), c => c.Name == name);
            // ActiveText holds the active flag as lower-case text, "true" here and "false" after
            // the edit below.
            Assert.Equal("true", saved.ActiveText);
            Assert.Contains(Get<IIndustry>().GetIndustryListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<IIndustry>().Save(new IndustryModel { Name = name.ToUpper(), IsActive = true }), "");

            // The same name saved under the row's own Id is accepted, so the duplicate check skips
            // the row being edited. Only IsActive changes, and the message switches from Saved to
            // Updated.
            Assert.Equal("Industry Type Updated!...", Get<IIndustry>().Save(new IndustryModel { Id = saved.Id, Name = name, IsActive = false, CreatedBy = 1 }).Message);
            Assert.Equal("false", Get<IIndustry>().GetIndustryList().Single(c => c.Id == saved.Id).ActiveText);
            // Once deactivated, the industry no longer appears in its lookup.
            Assert.DoesNotContain(Get<IIndustry>().GetIndustryListForLookup(), l => l.text == name);
        }

        [Fact]
        public void Source_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("Lead");
            // Sources report Status 1 on both insert and update, so this test does not depend on
            // message wording.
            Assert.Equal(1, Get<ISource>().Save(new SourceModel { Name = name, IsActive = true, CreatedBy = 1 }).Status);
            SourceModel saved = Assert.Single(Get<ISource>().GetSourceList(), c => c.Name == name);
            Assert.Contains(Get<ISource>().GetSourceListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<ISource>().Save(new SourceModel { Name = name.ToUpper(), IsActive = true }), "");

            Assert.Equal(1, Get<ISource>().Save(new SourceModel { Id = saved.Id, Name = name + "b", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal(name + "b", Get<ISource>().GetSourceList().Single(c => c.Id == saved.Id).Name);
        }

        [Fact]
        public void BDO_SavesPerSourceListsAndRefusesADuplicateWithinTheSource()
        {
            // Each run makes its own source, so the BDO list for that source holds only the
            // officer saved here.
            string source = Unique("Lead"), name = Unique("Officer");
            Get<ISource>().Save(new SourceModel { Name = source, IsActive = true, CreatedBy = 1 });
            // The new source's Id is taken from the list because the Source save response is not
            // used here.
            int sourceId = Get<ISource>().GetSourceList().Single(s => s.Name == source).Id;

            Assert.Equal(1, Get<IBDO>().Save(new BDOModel { SourceId = sourceId, BDOName = name, IsActive = true, CreatedBy = 1 }).Status);
            BDOModel saved = Assert.Single(Get<IBDO>().GetBDOList(), b => b.BDOName == name);
            // The BDO list carries the owning source's name as SourceName, along with the active
            // flag.
            Assert.Equal(source, saved.SourceName);
            Assert.True(saved.IsActive);
            // Filtering by the new source returns exactly this one officer, compared as the
            // sequence of lookup texts.
            Assert.Equal(new[] { name }, Get<IBDO>().GetBDObySourceId(sourceId).Select(l => l.text));
            // The grid call asks for page 1 with size 1000, sorted by BDOName descending; the test
            // passes as long as the row falls within that first page.
            Assert.Contains(Get<IBDO>().GetBDOListGrid(new GridParameters { PageNo = 1, PageSize = 1000, SortColumnName = "BDOName", SortType = "desc" }), b => b.Id == saved.Id);

            // An upper-cased copy under the same source is refused, while the same name under
            // source Id 1 is accepted, so BDO names clash only within their source.
            AssertRefused(Get<IBDO>().Save(new BDOModel { SourceId = sourceId, BDOName = name.ToUpper(), IsActive = true }), "");
            Assert.Equal(1, Get<IBDO>().Save(new BDOModel { SourceId = 1, BDOName = name, IsActive = true, CreatedBy = 1 }).Status);

            // Editing under the row's own Id renames it, and the list shows the new name.
            Assert.Equal(1, Get<IBDO>().Save(new BDOModel { Id = saved.Id, SourceId = sourceId, BDOName = name + "b", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal(name + "b", Get<IBDO>().GetBDOList().Single(b => b.Id == saved.Id).BDOName);
        }

        [Fact]
        public void UnderWriter_SavesAUserOnceEditsAndListsItsName()
        {
            // Two fresh users are made: one is registered first, and the other replaces it when
            // the underwriter row is edited.
            UserLiteModel user = TestEnvironment.NewUser(), other = TestEnvironment.NewUser();
            Assert.Equal(1, Get<IUnderWriter>().Save(new UnderWriterModel { UserId = user.Id, CreatedBy = 1 }).Status);
            // The underwriter row's Name comes from the linked user, so it matches user.Name
            // although Save was given only the UserId.
            UnderWriterModel saved = Assert.Single(Get<IUnderWriter>().GetUnderWriterList(), u => u.UserId == user.Id);
            Assert.Equal(user.Name, saved.Name);
            // The lookup shows the user's name, with the underwriter row's Id as its value.
            Assert.Contains(Get<IUnderWriter>().GetUnderWriterLookup(), l => l.text == user.Name && l.value == saved.Id.ToString());
            // A user can hold only one underwriter row; a second save for the same UserId is
            // refused with a message mentioning Under Writer.
            AssertRefused(Get<IUnderWriter>().Save(new UnderWriterModel { UserId = user.Id, CreatedBy = 1 }), "Under Writer");

            // Pointing the same row at another user is accepted, and the listed name follows the
            // new user.
            Assert.Equal(1, Get<IUnderWriter>().Save(new UnderWriterModel { Id = saved.Id, UserId = other.Id, CreatedBy = 1 }).Status);
            Assert.Equal(other.Name, Get<IUnderWriter>().GetUnderWriterList().Single(u => u.Id == saved.Id).Name);
        }

        [Fact]
        public void AccountExecutive_SavesAUserOnceEditsAndListsItsName()
        {
            UserLiteModel user = TestEnvironment.NewUser(), other = TestEnvironment.NewUser();
            Assert.Equal(1, Get<IAccountExecutive>().Save(new AccountExecutiveModel { UserId = user.Id, CreatedBy = 1 }).Status);
            AccountExecutiveModel saved = Assert.Single(Get<IAccountExecutive>().GetAccountExecutiveList(), u => u.UserId == user.Id);
            Assert.Equal(user.Name, saved.Name);
            Assert.Contains(Get<IAccountExecutive>().GetAccountExecutiveforLookup(), l => l.text == user.Name && l.value == saved.Id.ToString());
            // Account executives follow the underwriter rules: one row per user, a refusal naming
            // the existing account, and the name following the linked user on edit.
            AssertRefused(Get<IAccountExecutive>().Save(new AccountExecutiveModel { UserId = user.Id, CreatedBy = 1 }), "This User Exists in Account");

            Assert.Equal(1, Get<IAccountExecutive>().Save(new AccountExecutiveModel { Id = saved.Id, UserId = other.Id, CreatedBy = 1 }).Status);
            Assert.Equal(other.Name, Get<IAccountExecutive>().GetAccountExecutiveList().Single(a => a.Id == saved.Id).Name);
        }

        [Fact]
        public void CreditCode_SavesEditsListsWithLineAmountAndRefusesADuplicate()
        {
            string name = Unique("K");
            // LineAmount 2500 is read back both from the list and through the lookup below.
            Assert.Equal(1, Get<ICreditCode>().Save(new CreditCodeModel { Name = name, LineAmount = 2500m, IsActive = true, CreatedBy = 1 }).Status);
            CreditCodeModel saved = Assert.Single(Get<ICreditCode>().GetCreditCodeList(), c => c.Name == name);
            Assert.Equal(2500m, saved.LineAmount);
            BaseLookup lookup = Assert.Single(Get<ICreditCode>().GetCreditCodeListForLookup(), l => l.text == name);
            // The lookup passes LineAmount as text in its subloan field, so it is parsed back to
            // decimal; decimal equality ignores trailing zeros, so "2500.00" equals 2500m.
            Assert.Equal(2500m, decimal.Parse(lookup.subloan));
            AssertRefused(Get<ICreditCode>().Save(new CreditCodeModel { Name = name.ToUpper(), IsActive = true }), "");

            // Changing LineAmount to 100 and deactivating under the same Id is accepted.
            // Afterwards ActiveText is "false" and the code is gone from the lookup.
            Assert.Equal(1, Get<ICreditCode>().Save(new CreditCodeModel { Id = saved.Id, Name = name, LineAmount = 100m, IsActive = false, CreatedBy = 1 }).Status);
            Assert.Equal("false", Get<ICreditCode>().GetCreditCodeList().Single(c => c.Id == saved.Id).ActiveText);
            Assert.DoesNotContain(Get<ICreditCode>().GetCreditCodeListForLookup(), l => l.text == name);
        }

        [Fact]
        public void ChargeBackCode_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("CB");
            // Charge-back codes follow the same cycle, keyed on the ChargeBackCode text.
            Assert.Equal(1, Get<IChargeBackCode>().Save(new ChargeBackCodeModel { ChargeBackCode = name, IsActive = true, CreatedBy = 1 }).Status);
            ChargeBackCodeModel saved = Assert.Single(Get<IChargeBackCode>().GetChargeBackCodeList(), c => c.ChargeBackCode == name);
            Assert.Contains(Get<IChargeBackCode>().GetChargeBackCodeListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<IChargeBackCode>().Save(new ChargeBackCodeModel { ChargeBackCode = name.ToUpper(), IsActive = true }), "");

            Assert.Equal(1, Get<IChargeBackCode>().Save(new ChargeBackCodeModel { Id = saved.Id, ChargeBackCode = name + "b", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal(name + "b", Get<IChargeBackCode>().GetChargeBackCodeList().Single(c => c.Id == saved.Id).ChargeBackCode);
        }

        [Fact]
        public void IneligibleCode_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("IN");
            Assert.Equal(1, Get<IIneligibleCode>().Save(new IneligibleCodeModel { IneligibleCodeName = name, IsActive = true, CreatedBy = 1 }).Status);
            IneligibleCodeModel saved = Assert.Single(Get<IIneligibleCode>().GetIneligibleCodeList(), c => c.IneligibleCodeName == name);
            // This lookup's value is compared with the Id directly, without the ToString used for
            // the country, company type and source lookups.
            Assert.Contains(Get<IIneligibleCode>().GetIneligibleCodeLookup(), l => l.text == name && l.value == saved.Id);
            AssertRefused(Get<IIneligibleCode>().Save(new IneligibleCodeModel { IneligibleCodeName = name.ToUpper(), IsActive = true }), "");

            Assert.Equal(1, Get<IIneligibleCode>().Save(new IneligibleCodeModel { Id = saved.Id, IneligibleCodeName = name + "b", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal(name + "b", Get<IIneligibleCode>().GetIneligibleCodeList().Single(c => c.Id == saved.Id).IneligibleCodeName);
        }

        [Fact]
        public void NonFactored_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("NF");
            Assert.Equal(1, Get<INonFactored>().Save(new NonFactoredModel { ReasonCodeName = name, IsActive = true, CreatedBy = 1 }).Status);
            NonFactoredModel saved = Assert.Single(Get<INonFactored>().GetNonFactoredList(), c => c.ReasonCodeName == name);
            Assert.Contains(Get<INonFactored>().GetNonFactoredListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<INonFactored>().Save(new NonFactoredModel { ReasonCodeName = name.ToUpper(), IsActive = true }), "");

            // Only the active flag changes on this edit, and the list shows it through ActiveText.
            Assert.Equal(1, Get<INonFactored>().Save(new NonFactoredModel { Id = saved.Id, ReasonCodeName = name, IsActive = false, CreatedBy = 1 }).Status);
            Assert.Equal("false", Get<INonFactored>().GetNonFactoredList().Single(c => c.Id == saved.Id).ActiveText);
        }

        [Fact]
        public void ShippingCarrier_SavesEditsListsAndRefusesADuplicate()
        {
            string name = Unique("Ship");
            // Shipping carriers follow the plain save, list, refuse and rename cycle.
            Assert.Equal(1, Get<IShippingCarrier>().Save(new ShippingCarrierModel { Name = name, IsActive = true, CreatedBy = 1 }).Status);
            ShippingCarrierModel saved = Assert.Single(Get<IShippingCarrier>().GetShippingCarrierList(), c => c.Name == name);
            Assert.Contains(Get<IShippingCarrier>().GetShippingCarrierListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            AssertRefused(Get<IShippingCarrier>().Save(new ShippingCarrierModel { Name = name.ToUpper(), IsActive = true }), "");

            Assert.Equal(1, Get<IShippingCarrier>().Save(new ShippingCarrierModel { Id = saved.Id, Name = name + "b", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal(name + "b", Get<IShippingCarrier>().GetShippingCarrierList().Single(c => c.Id == saved.Id).Name);
        }

        [Fact]
        public void LoanType_SavesEditsListsLooksUpWithoutTheGivenOneAndRefusesADuplicate()
        {
            string name = Unique("Loan");
            // SubLoanNumber is stored as the text "07", leading zero included. It comes back
            // unchanged both from the list and as the subloan field of the all-types lookup.
            Assert.Equal(1, Get<ILoanType>().Save(new LoanTypeModel { Type = name, TypeAbbreviation = "LT", SubLoanNumber = "07", IsActive = true, CreatedBy = 1 }).Status);
            LoanTypeModel saved = Assert.Single(Get<ILoanType>().GetLoanTypeList(), c => c.Type == name);
            Assert.Equal("07", saved.SubLoanNumber);
            Assert.Contains(Get<ILoanType>().GetLoanTypeListForLookupforAll(), l => l.text == name && l.subloan == "07");
            // Given a loan type Id, GetLoanTypeListForLookup lists the other loan types: the new
            // one is absent, while the loan type with Id 1 is present.
            List<BaseLookup> others = Get<ILoanType>().GetLoanTypeListForLookup(saved.Id).ToList();
            Assert.DoesNotContain(others, l => l.text == name);
            Assert.Contains(others, l => l.value == "1");
            // The duplicate check on Type applies even when the abbreviation and sub-loan number
            // are left empty.
            AssertRefused(Get<ILoanType>().Save(new LoanTypeModel { Type = name.ToUpper(), IsActive = true }), "");

            // Editing under the same Id changes the name and moves the sub-loan number from "07"
            // to "08".
            Assert.Equal(1, Get<ILoanType>().Save(new LoanTypeModel { Id = saved.Id, Type = name + "b", TypeAbbreviation = "LT", SubLoanNumber = "08", IsActive = true, CreatedBy = 1 }).Status);
            Assert.Equal("08", Get<ILoanType>().GetLoanTypeList().Single(c => c.Id == saved.Id).SubLoanNumber);
        }

        [Fact]
        public void Terms_SavesWithItsAuditTrailGivesTheDiscountAndRefusesADuplicate()
        {
            string name = Unique("Net");
            // Days 30 and DiscountPercent 2.5 are the values that the audit and discount checks
            // below compare against.
            Assert.Equal(1, Get<ITerms>().Save(new TermsModel { Name = name, Days = 30, DiscountPercent = 2.5m, IsActive = true, CreatedBy = 1 }).Status);
            TermsModel saved = Assert.Single(Get<ITerms>().GetTermsList(), t => t.Name == name);
            // GetDiscountForTerm returns the DiscountPercent saved on the term with that Id.
            Assert.Equal(2.5m, Get<ITerms>().GetDiscountForTerm(saved.Id));
            Assert.Contains(Get<ITerms>().GetTermsListForLookup(), l => l.text == name && l.value == saved.Id.ToString());
            // Unlike most refusals in this file, the terms refusal must mention "already exists".
            AssertRefused(Get<ITerms>().Save(new TermsModel { Name = name.ToUpper(), IsActive = true }), "already exists");

            // The new row's columns are written to the audit trail under header 6 (Administration Terms).
            List<AuditTrailListModel> trail = Get<IAuditTrail>().GetAuditTrailList(new AuditTrailModel { AuditHeaderId = (int)GlobalEnums.AuditHeader.Administration_Terms, Index = 0, Length = 100000, SortBy = "Id" }).ToList();
            // Index 0 and Length 100000 ask for one large page of the Terms audit trail, sorted by
            // Id. The insert logs the name under the detail TermsName, with the new name as
            // NewValue.
            Assert.Contains(trail, a => a.Detail == "TermsName" && a.NewValue == name);

            // A fresh user as editor gives the update its own CreatedBy, by which
            // TestEnvironment.AuditUpdate picks out this edit's Days entry.
            int editor = TestEnvironment.NewUser().Id;
            Assert.Equal(1, Get<ITerms>().Save(new TermsModel { Id = saved.Id, Name = name, Days = 45, DiscountPercent = 1m, IsActive = false, CreatedBy = editor }).Status);
            AuditTrailListModel days = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.Administration_Terms, editor, "Days");
            // The audit records values as text, here Days moving from "30" to "45".
            Assert.Equal(new[] { "30", "45" }, new[] { days.OldValue, days.NewValue });
            Assert.Equal(45, Get<ITerms>().GetTermsList().Single(t => t.Id == saved.Id).Days);
            // After saving DiscountPercent 1 with IsActive false, GetDiscountForTerm gives 0
            // rather than 1 for this now inactive term.
            Assert.Equal(0m, Get<ITerms>().GetDiscountForTerm(saved.Id));
        }

        [Fact]
        public void SystemMaintenance_KeepsOneRowPerMonthWithItsRatesAndAuditsIt()
        {
            // A new entry carries no Id; the response's Id is that of the row written for the
            // current month.
            ResponseModel first = Get<ISystemMaintenance>().Save(new SystemMaintenanceModel { PrimeRate = 7.25m, LiborRate = 4.5m, IsActive = true, CreatedBy = 1 });
            Assert.True(first.Id > 0);
            // A second new entry for the same month updates that month's row.
            ResponseModel again = Get<ISystemMaintenance>().Save(new SystemMaintenanceModel { PrimeRate = 8m, LiborRate = 5m, IsActive = true, CreatedBy = 1 });
            // Matching Ids show that the second save reused the first row, with rates 8 and 5
            // replacing 7.25 and 4.5.
            Assert.Equal(first.Id, again.Id);
            SystemMaintenanceModel current = Get<ISystemMaintenance>().GetCurrentSystemMaintenance();
            // GetCurrentSystemMaintenance returns that same row, carrying the latest prime rate.
            Assert.Equal(first.Id, current.Id);
            Assert.Equal(8m, current.PrimeRate);
            // Exactly one list entry matches today's month and year.
            Assert.Single(Get<ISystemMaintenance>().GetSystemMaintenanceList(), s => s.PrimeMonth == DateTime.Now.Month && s.PrimeYear == DateTime.Now.Year);
            using (JALRINEXEntities db = new JALRINEXEntities())
            {
                // Read straight from the entities: the row is active, and an audit trail row with
                // this row's Id as AuditHeaderIdValue joins to a detail with header id 4, with
                // Action 1.
                Assert.True(db.Set<SystemMaintenance>().Single(x => x.Id == first.Id).IsActive);
                Assert.True(db.Set<AuditTrail>().Join(db.Set<AuditDetail>(), t => t.AuditDetailId, d => d.Id, (t, d) => new { t, d }).Any(x => x.t.AuditHeaderIdValue == first.Id && x.d.AuditHeaderId == 4 && x.t.Action == 1));
            }

            // As in the terms test, a fresh editor lets AuditUpdate find this edit's LiborRate
            // entry.
            int editor = TestEnvironment.NewUser().Id;
            current.LiborRate = 5.5m;
            current.CreatedBy = editor;
            // Saving the model as read back, Id included, takes the update path and returns the
            // Updated message.
            Assert.Equal("System Maintenance Updated!...", Get<ISystemMaintenance>().Save(current).Message);
            Assert.Equal(5.5m, Get<ISystemMaintenance>().GetSystemMaintenanceById(current.Id).LiborRate);
            AuditTrailListModel libor = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.System_Maintenance, editor, "LiborRate");
            // The old value is 5 from the second save above, not 4.5. Both values are parsed to
            // decimals, so text such as "5.00" still compares equal to 5.
            Assert.Equal(new[] { 5m, 5.5m }, new[] { decimal.Parse(libor.OldValue), decimal.Parse(libor.NewValue) });
            // The month list has twelve entries.
            Assert.Equal(12, Get<ISystemMaintenance>().GetMonthList().Count());
            // GetSystemMaintenance wraps the current row in a ResponseModel's Data, which is cast
            // back to SystemMaintenanceModel here.
            Assert.Equal(current.Id, ((SystemMaintenanceModel)Get<ISystemMaintenance>().GetSystemMaintenance().Data).Id);
        }

        [Fact]
        public void EligibilityCriteria_SavesEditsAndReadsBackByTypeAndOwner()
        {
            // A random owner id of at least 1,000,000 makes a clash with criteria saved by other
            // runs unlikely.
            int owner = new Random().Next(1000000, int.MaxValue);
            // Criteria are keyed by the pair EligiblityFor, the criteria type, and
            // EligiblityForId, the owner.
            ResponseModel saved = Get<IEligibilityCriteria>().SaveEligiblityCriteria(new EligibilityCriteriaModel { EligiblityFor = (int)GlobalEnums.EligibilityCriteriaType.InvoiceDate, EligiblityForId = owner, ConcentrationLimit = 25, DaysInEligible = 90, DaysInEligibleType = "Days", CrossAge = 50, CreatedBy = 1 });
            Assert.True(saved.Id > 0);
            EligibilityCriteriaModel read = Get<IEligibilityCriteria>().GetEligibilityCriteria((int)GlobalEnums.EligibilityCriteriaType.InvoiceDate, owner);
            Assert.Equal(saved.Id, read.Id);
            Assert.Equal(90, read.DaysInEligible);
            // Nothing was saved under the DueDate type for this owner, so that read returns null
            // rather than the InvoiceDate row.
            Assert.Null(Get<IEligibilityCriteria>().GetEligibilityCriteria((int)GlobalEnums.EligibilityCriteriaType.DueDate, owner));

            int editor = TestEnvironment.NewUser().Id;
            read.DaysInEligible = 120;
            read.CreatedBy = editor;
            // Saving the read model keeps its Id, so the existing criteria row is updated rather
            // than a second one added.
            Assert.Equal(saved.Id, Get<IEligibilityCriteria>().SaveEligiblityCriteria(read).Id);
            AuditTrailListModel days = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.Eligiblity_Criteria, editor, "DaysInEligible");
            // The audit entry records DaysInEligible going from "90" to "120", with the owner id
            // as its ClientId.
            Assert.Equal(new[] { "90", "120", owner.ToString() }, new[] { days.OldValue, days.NewValue, days.ClientId.ToString() });
            Assert.Equal(120, Get<IEligibilityCriteria>().GetEligibilityCriteria((int)GlobalEnums.EligibilityCriteriaType.InvoiceDate, owner).DaysInEligible);
            // The type list gives the two criteria types by display text, "Due Date" before
            // "Invoice Date".
            Assert.Equal(new[] { "Due Date", "Invoice Date" }, Get<IEligibilityCriteria>().GetEligibilityCriteriaTypes().Select(t => t.text));
        }

        [Fact]
        public void AddressCleaner_UppercasesAndSqueezesNamesAndAddressesAndStripsPhones()
        {
            IAddressCleaner cleaner = Get<IAddressCleaner>();
            // Leading, trailing and repeated whitespace, tabs included, collapse to single spaces,
            // and letters are upper-cased.
            Assert.Equal("ACME CO", cleaner.CleanName("  acme \t co "));
            // A newline between words becomes one space, like any other whitespace.
            Assert.Equal("12 MAIN ST", cleaner.CleanAddress("12  main\nst"));
            // The phone keeps digits and parentheses and drops spaces, the hyphen and the trailing
            // letters and punctuation, so "(555) 123-4567 ext!" gives "(555)1234567".
            Assert.Equal("(555)1234567", cleaner.CleanPhone("(555) 123-4567 ext!"));
            // A null name passes through as null instead of throwing.
            Assert.Null(cleaner.CleanName(null));
        }
    }
}
