/*
 * Runs the client setup services end to end against a live database and checks what they store.
 * Each test makes uniquely named clients through TestEnvironment, calls the business interfaces
 * that TestEnvironment.Get resolves, then reads rows back through a fresh JALRINEXEntities
 * context. The helpers build on each other: CreateClient makes the client and its master loan,
 * CreateSubLoan adds and optionally approves a sub-loan, and Maintain posts a maintenance request
 * on a loan. Later tests rely on these helpers to put the database in a known state before they
 * assert balances, audit rows, mails and workflow rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>Client setup jobs.</summary>
    public class ClientSetupTests
    {
        /// <summary>
        /// Used as CreatedBy on most saves. Edits whose audit row must be found use a fresh user
        /// from NewUser, because the AuditUpdate lookups take the editor id and a shared id would
        /// match rows from other tests.
        /// </summary>
        private const int User = 1;

        /// <summary>
        /// Passes the client number that ClientNo derives from the name, so tests can predict the
        /// master loan and sub-loan numbers without reading them back first.
        /// </summary>
        private static int CreateClient(string name, bool approve = true, int masterLoanType = (int)GlobalEnums.SubLoanType.Receivable)
        {
            return TestEnvironment.NewClient(name, ClientNo(name), approve, masterLoanType: masterLoanType);
        }

        /// <summary>The client number the helper gives a client: "CLT" + 5 digits + "-1" (the code cuts it at 3, 5 and 9).</summary>
        private static string ClientNo(string name)
        {
            // The last 8 characters of the name are parsed as hexadecimal, so they must be hex
            // digits or Convert.ToInt64 throws. For example, a name ending in "0000abcd" gives
            // 43981, which is "CLT43981-1". One ending in "ffffffff" gives 4294967295 % 100000 =
            // 67295, which is "CLT67295-1".
            return "CLT" + (Convert.ToInt64(name.Substring(name.Length - 8), 16) % 100000).ToString("D5") + "-1";
        }

        /// <summary>
        /// Creates a new context for every block, so reads made after a service call come from the
        /// database and not from entities an earlier context already tracks. Callers dispose it
        /// with using.
        /// </summary>
        private static JALRINEXEntities Db()
        {
            return new JALRINEXEntities();
        }

        [Fact]
        public void ClientDetailSaveStoresTheClientWithADraftWorkflowAndRefusesADuplicateName()
        {
            string name = TestEnvironment.Unique("Client");
            // With approve false the client stays at the Phase1 workflow rule, which the asserts
            // below expect.
            int clientId = CreateClient(name, approve: false);
            using (var db = Db())
            {
                ClientDetail client = db.Set<ClientDetail>().Single(x => x.Id == clientId);
                Assert.Equal(name, client.CompanyName);
                Assert.Equal((int)GlobalEnums.WorkFlowRule.Phase1, client.WorkFlowRuleId);
                // A WorkFlowTransaction row for the client workflow shows that saving the client
                // also started its workflow.
                Assert.True(db.Set<WorkFlowTransaction>().Any(x => x.WorkFlowForId == clientId && x.WorkFlowId == (int)GlobalEnums.WorkFlow.Client));
            }
            Assert.Equal("Phase1", TestEnvironment.Get<IClientDetail>().GetStatusByClientId(clientId));
            // The same name in upper case with a trailing space is refused with Status 0. So the
            // duplicate check compares names without regard to case or trailing blanks.
            ResponseModel duplicate = TestEnvironment.Get<IClientDetail>().Save(new ClientDetailModel { CompanyName = name.ToUpper() + " ", IsActive = true, CreatedBy = User });
            Assert.Equal(0, duplicate.Status);
        }

        [Fact]
        public void MasterClientSetupSaveStoresSetupAuditDocumentAndTheMasterLoan()
        {
            string name = TestEnvironment.Unique("Client");
            string clientNo = ClientNo(name);
            int clientId = CreateClient(name, approve: false);
            int setupId;
            using (var db = Db())
            {
                // Single also proves that exactly one setup row exists for the client.
                MasterClientSetup setup = db.Set<MasterClientSetup>().Single(x => x.ClientId == clientId);
                setupId = setup.Id;
                SubLoanSetup master = db.Set<SubLoanSetup>().Single(x => x.ClientId == clientId && x.IsMasterLoan);
                // The master loan takes the client number unchanged as its SubLoanNo.
                Assert.Equal(clientNo, master.SubLoanNo);
                Assert.Equal((int)GlobalEnums.SubLoanType.Receivable, master.SubLoanType);
                // Finds the audit detail row for ClientNo under audit header 5. The trail row must
                // point at the setup id and carry the new client number.
                int clientNoDetail = db.Set<AuditDetail>().Single(x => x.AuditHeaderId == 5 && x.PropertyName == "ClientNo").Id;
                Assert.True(db.Set<AuditTrail>().Any(x => x.AuditDetailId == clientNoDetail && x.AuditHeaderIdValue == setupId && x.NewValue == clientNo));
            }
            Assert.Equal(clientId, TestEnvironment.Get<IMasterClientSetup>().GetClientIdforNo(clientNo));

            // An edit with an uploaded corporate document: audited old -> new, document stored against the setup.
            MasterClientSetupModel model = (MasterClientSetupModel)TestEnvironment.Get<IMasterClientSetup>().GetMasterClientSetupByClientId(clientId).Data;
            model.AdvanceRate = 75m;
            model.CreatedBy = User;
            // FileData is sent as a data URL. The stored document holds only the decoded bytes 65
            // and 66, so the text before the comma does not reach the database.
            model.UploadedDocumentList = new List<DocumentGridModel> { new DocumentGridModel { DocumentTypeId = (int)GlobalEnums.DocumentType.CorporateDocument, FileName = "articles.txt", FileData = "data:text/plain;base64," + Convert.ToBase64String(new byte[] { 65, 66 }) } };
            // The same setup Id comes back, so the edit updates the existing row and does not
            // insert a new one.
            Assert.Equal(setupId, TestEnvironment.Get<IMasterClientSetup>().Save(model).Id);
            using (var db = Db())
            {
                Assert.Equal(75m, db.Set<MasterClientSetup>().Single(x => x.Id == setupId).AdvanceRate);
                Document document = db.Set<Document>().Single(x => x.DocumentTypeValue == setupId && x.DocumentTypeId == (int)GlobalEnums.DocumentType.CorporateDocument);
                Assert.Equal(new byte[] { 65, 66 }, document.FileData);
                // The description is filled in from the document type, since the request gives
                // none.
                Assert.Equal("Corporate Document", document.Description);
                int rateDetail = db.Set<AuditDetail>().Single(x => x.AuditHeaderId == 5 && x.PropertyName == "AdvanceRate").Id;
                // StartsWith is used because the stored text may carry decimal places. The rate
                // was 80 before the edit and 75 after it.
                Assert.True(db.Set<AuditTrail>().Any(x => x.AuditDetailId == rateDetail && x.AuditHeaderIdValue == setupId && x.OldValue.StartsWith("80") && x.NewValue.StartsWith("75")));
                // Saving the setup again must not add a second master loan.
                Assert.Equal(1, db.Set<SubLoanSetup>().Count(x => x.ClientId == clientId && x.IsMasterLoan));
            }
        }

        [Fact]
        public void CorporateInfoSaveStoresTheTradeStyles()
        {
            int clientId = CreateClient(TestEnvironment.Unique("Client"), approve: false);
            ResponseModel saved = TestEnvironment.Get<ICorporateInfo>().Save(new CorporateInfoModel
            {
                ClientId = clientId, LegalName = "Acme Holdings LLC", DBA = "Acme", CompanyType = 1, StateIncorporation = "TX",
                FederalTaxIDNo = "12-3456789", IsActive = true, CreatedBy = User,
                TradeStyleList = new[] { new TradeStyleModel { Name = "Acme Tools" }, new TradeStyleModel { Name = "Acme Parts" } }
            });
            // Status 1 marks a successful save.
            Assert.Equal(1, saved.Status);
            ResultModel result = TestEnvironment.Get<ICorporateInfo>().GetbyClientId(clientId);
            CorporateInfoModel info = (CorporateInfoModel)result.Data;
            Assert.Equal("Acme Holdings LLC", info.LegalName);
            // Both sides are sorted, so the order in which the trade styles are stored does not
            // matter.
            Assert.Equal(new[] { "Acme Parts", "Acme Tools" }, info.TradeStyleList.Select(x => x.Name).OrderBy(x => x));
        }

        [Fact]
        public void OwnerInfoRefusesOwnershipOverAHundredPercent()
        {
            int clientId = CreateClient(TestEnvironment.Unique("Client"), approve: false);
            // Each call saves a new owner for the same client with the given first name and share.
            Func<string, int, ResponseModel> save = (first, share) => TestEnvironment.Get<IOwnerInfo>().Save(new OwnerInfoModel
            {
                ClientId = clientId, FirstName = first, LastName = "Owner", Title = "CEO", Address = "1 Main St", City = "Austin",
                State = "TX", Zip = "78701", HomePhone = "512-555-0101", Email = first + "@example.com", Ownership = share,
                IsActive = true, CreatedBy = User
            });
            // The shares build up to the limit: 60 is accepted, 60 + 50 = 110 is refused, and 60 +
            // 40 = 100 is accepted. So a total of exactly 100 percent is still allowed.
            ResponseModel first60 = save("Ann", 60);
            Assert.Equal(1, first60.Status);
            Assert.Equal(0, save("Bob", 50).Status);
            Assert.Equal(1, save("Cy", 40).Status);
            // The refused 50 percent owner adds nothing, so the total is 60 + 40.
            Assert.Equal(100, TestEnvironment.Get<IOwnerInfo>().GetClientOverallOwnership(clientId, 0));
            // Only the two accepted owners are listed.
            Assert.Equal(new[] { "Ann", "Cy" }, ((IEnumerable<OwnerInfoModel>)TestEnvironment.Get<IOwnerInfo>().GetOwnerInfoList(clientId).Data).Select(x => x.FirstName).OrderBy(x => x));
            // Deleting the 60 percent owner leaves only the 40 percent owner in the total.
            TestEnvironment.Get<IOwnerInfo>().Delete(first60.Id);
            Assert.Equal(40, TestEnvironment.Get<IOwnerInfo>().GetClientOverallOwnership(clientId, 0));
        }

        [Fact]
        public void OnlineAccessCreatesEachSelectedLoginWithItsMFAAndMailsItsSetUp()
        {
            int clientId = CreateClient(TestEnvironment.Unique("Client"), approve: false);
            // Two client contacts and a business owner, switched on in one call as the screen sends them.
            string[] emails = { TestEnvironment.Unique("contact") + "@example.com", TestEnvironment.Unique("contact") + "@example.com", TestEnvironment.Unique("owner") + "@example.com" };
            // The ids line up with emails by index: the first two are contact ids and the third is
            // the owner's id.
            int[] ids = emails.Take(2).Select(email => TestEnvironment.Get<IClientContact>().Save(new ClientContactModel
            {
                ClientId = clientId, FirstName = "Dana", LastName = "Lee", Title = "AP", Phone = "512-555-0102", Email = email, IsActive = true, CreatedBy = User
            }).Id).Concat(new[] { TestEnvironment.Get<IOwnerInfo>().Save(new OwnerInfoModel
            {
                ClientId = clientId, FirstName = "Olga", LastName = "Owner", Title = "CEO", Address = "1 Main St", City = "Austin", State = "TX",
                Zip = "78701", HomePhone = "512-555-0101", Email = emails[2], Ownership = 100, IsActive = true, CreatedBy = User
            }).Id }).ToArray();
            // IsActive false in the request asks for a login to be created. Setting it to true
            // further down asks for that login to be switched off, as the later asserts show.
            var access = emails.Select((email, i) => new ContactEmailSetupModel
            {
                ContactType = i < 2 ? "Client-Contacts" : "BusinessOwners", ContactId = ids[i], ClientId = clientId, ContactName = "Dana Lee", ContactEmail = email, IsActive = false, CreatedBy = User
            }).ToArray();
            Assert.Equal(1, TestEnvironment.Get<IClientContact>().SelectorDeselectOnlineAccess(access).Status);
            using (var db = Db())
            {
                for (int i = 0; i < 3; i++)
                {
                    string email = emails[i];
                    // Single proves that exactly one login exists per address.
                    User login = db.Set<User>().Single(x => x.LoginName == email);
                    Assert.Equal(clientId, login.ClientId);
                    Assert.Equal((int)GlobalEnums.UserType.Client, login.UserType);
                    Assert.True(login.IsActive);
                    // Only index 2, the business owner, is flagged as owner.
                    Assert.Equal(i == 2, login.IsOwner);
                    Assert.True(db.Set<UserMFADetail>().Any(x => x.UserId == login.Id));
                    // Each address gets exactly one set-up mail, and that mail contains the
                    // generated password.
                    string mail = Assert.Single(TestEnvironment.MailsWith(emails[i]));
                    Assert.Contains("New User Set Up", mail);
                    Assert.Contains(login.Password, mail);
                }
                // Both contact rows are marked as having a client login.
                Assert.True(ids.Take(2).All(id => db.Set<ClientContact>().Single(x => x.Id == id).IsClientLogin));
                int ownerId = ids[2];
                Assert.True(db.Set<OwnerInfo>().Single(x => x.Id == ownerId).IsClientLogin);
            }
            // Switching the owner off deactivates the owner's login only, and sends nothing more.
            access[2].IsActive = true;
            // Only the owner's entry is sent, so the two contact logins must stay untouched.
            TestEnvironment.Get<IClientContact>().SelectorDeselectOnlineAccess(new[] { access[2] });
            using (var db = Db())
            {
                // The two contact logins stay active and only the owner's login is deactivated.
                Assert.Equal(new[] { true, true, false }, emails.Select(email => db.Set<User>().Single(x => x.LoginName == email).IsActive));
                int ownerId = ids[2];
                Assert.False(db.Set<OwnerInfo>().Single(x => x.Id == ownerId).IsClientLogin);
            }
            // Still one mail for the owner, so switching a login off sends nothing.
            Assert.Single(TestEnvironment.MailsWith(emails[2]));
        }

        [Fact]
        public void ClientPricingFinalSubmitNeedsTheMasterSetupStartsTheWorkflowAndAnEditIsAudited()
        {
            // IsFinal true makes each save a final submit. The factory takes the client id so the
            // same terms can be used for both clients.
            Func<int, ClientPricingModel> pricing = clientId => new ClientPricingModel
            {
                ClientId = clientId, InterestRate = 12m, InterestRateType = 1, MinimumInterestFeeType = 1, FactCommissionRate = 2m,
                MinCollateralMngmtFeeType = 1, CollectionDaysType = 1, CollectedFundsRateType = 1, InterestCalcDays = 360,
                EffectiveDate = DateTimeOffset.Now.Date, IsFinal = true, IsActive = true, CreatedBy = User
            };
            // A client without master client setup is refused.
            ResponseModel saved = TestEnvironment.Get<IClientDetail>().Save(new ClientDetailModel { CompanyName = TestEnvironment.Unique("Client"), Source = 1, UnderWriter = 1, BDOId = 1, IsActive = true, CreatedBy = User });
            // This client was saved without a master client setup, so the final submit is refused
            // with Status 0.
            Assert.Equal(0, TestEnvironment.Get<IClientPricing>().Save(pricing(saved.Id)).Status);

            int client = CreateClient(TestEnvironment.Unique("Client"), approve: false);
            // The returned Id is the client id, not the pricing row id.
            ResponseModel final = TestEnvironment.Get<IClientPricing>().Save(pricing(client));
            Assert.Equal(1, final.Status);
            Assert.Equal(client, final.Id);
            using (var db = Db())
            {
                Pricing stored = db.Set<Pricing>().Single(x => x.ClientId == client);
                Assert.Equal(12m, stored.InterestRate);
                // The client stays at Phase1 after the final submit.
                Assert.Equal((int)GlobalEnums.WorkFlowRule.Phase1, db.Set<ClientDetail>().Single(x => x.Id == client).WorkFlowRuleId);
                // A workflow transaction with WorkFlowId 1 and WorkFlowRuleId 3 is written for the
                // client.
                Assert.True(db.Set<WorkFlowTransaction>().Any(x => x.WorkFlowForId == client && x.WorkFlowId == 1 && x.WorkFlowRuleId == 3));
                int rateDetail = db.Set<AuditDetail>().Single(x => x.AuditHeaderId == 1 && x.PropertyName == "InterestRate").Id;
                // The audit trail for InterestRate under audit header 1 is keyed on the pricing
                // row id.
                Assert.True(db.Set<AuditTrail>().Any(x => x.AuditDetailId == rateDetail && x.AuditHeaderIdValue == stored.Id));
            }
            // The edit starts from the stored pricing as the screen would load it.
            ClientPricingModel edit = (ClientPricingModel)TestEnvironment.Get<IClientPricing>().GetClientPricingByClientId(client).Data;
            Assert.Equal(12m, edit.InterestRate);

            // An edit is saved and audited old -> new under the client.
            int editor = TestEnvironment.NewUser().Id;
            edit.ClientId = client;
            edit.InterestRate = 14m;
            edit.CreatedBy = editor;
            // The update message differs from the one for a first save, which shows this save took
            // the update path.
            Assert.Equal("Client Pricing information Updated!...", TestEnvironment.Get<IClientPricing>().Save(edit).Message);
            Assert.Equal(14m, ((ClientPricingModel)TestEnvironment.Get<IClientPricing>().GetClientPricingByClientId(client).Data).InterestRate);
            // Picks out the Pricing audit row that this editor wrote for InterestRate. Its old and
            // new values are parsed as decimals so their formatting does not matter.
            AuditTrailListModel rate = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.Pricing, editor, "InterestRate");
            Assert.Equal(new[] { 12m, 14m }, new[] { decimal.Parse(rate.OldValue), decimal.Parse(rate.NewValue) });
            Assert.Equal(client, rate.ClientId);
        }

        /// <summary>A sub-loan as the setup screen sends it.</summary>
        private static SubLoanSetupModel SubLoan(int clientId, string clientNo, int type)
        {
            // SubLoanNo is set to the client number, but the service assigns the number itself, as
            // the numbering test shows. Settlement date, interest due date and eligibility are
            // left null.
            return new SubLoanSetupModel
            {
                ClientId = clientId, SubLoanType = type, SubLoanNo = clientNo, LineCreditLimit = 50000m, AdvanceRate = 50m,
                InterestRate = 10m, InterestRateType = "1", MinimumInterestRate = 5m, MinimumInterestFee = 100m, InterestFeeType = "1",
                InterestCalcDays = 360, ContractDate = DateTimeOffset.Now.Date, MaturityDate = DateTimeOffset.Now.Date.AddYears(1),
                SubLoanSetupSettlementDate = null, SubLoanInterestDueDate = null, EligibilityCriteria = null, IsActive = true, CreatedBy = User
            };
        }

        /// <summary>A sub-loan saved through ISubLoanSetup.Save (pending), approved when asked; returns its id.</summary>
        private static int CreateSubLoan(int clientId, string clientNo, int type, bool approve = true)
        {
            // The save's response is ignored. The new id is found as the highest non-master id for
            // this client and type, which relies on the newest row having the highest Id.
            TestEnvironment.Get<ISubLoanSetup>().Save(SubLoan(clientId, clientNo, type));
            int id;
            using (var db = Db())
            {
                id = db.Set<SubLoanSetup>().Where(x => x.ClientId == clientId && x.SubLoanType == type && !x.IsMasterLoan).Max(x => x.Id);
            }
            if (approve)
            {
                // Final approval is what moves the sub-loan out of pending.
                TestEnvironment.Get<IApproval>().SaveFinal(new ApprovalModel { SubLoanIds = new[] { id }, CreatedBy = User, IsActive = true });
            }
            return id;
        }

        [Fact]
        public void SubLoanSetupNumbersTheLoanAfterTheClientsLoansAndAwaitsApproval()
        {
            string name = TestEnvironment.Unique("Client");
            int clientId = CreateClient(name);
            // Left unapproved so its pending state can be checked.
            int first = CreateSubLoan(clientId, ClientNo(name), (int)GlobalEnums.SubLoanType.Receivable, approve: false);
            int inventory = CreateSubLoan(clientId, ClientNo(name), (int)GlobalEnums.SubLoanType.Inventory, approve: false);
            using (var db = Db())
            {
                SubLoanSetup loan = db.Set<SubLoanSetup>().Single(x => x.Id == first);
                // The master loan holds "...-1", so the next receivable loan is "...-2"; the first inventory loan "...-1".
                Assert.Equal(ClientNo(name).Replace("-1", "-2"), loan.SubLoanNo);
                // Each loan type has its own count, so the first inventory loan also ends in "-1".
                Assert.Equal(ClientNo(name), db.Set<SubLoanSetup>().Single(x => x.Id == inventory).SubLoanNo);
                // A new sub-loan waits at the SubLoanPending rule, and a workflow transaction
                // records that.
                Assert.Equal((int)GlobalEnums.WorkFlowRule.SubLoanPending, loan.WorkFlowRuleId);
                Assert.True(db.Set<WorkFlowTransaction>().Any(x => x.WorkFlowForId == first && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.SubLoanPending));
            }
            // A pending sub-loan is kept out of the client's loan lookup until it is approved.
            Assert.DoesNotContain(TestEnvironment.Get<ISubLoanSetup>().GetSubLoanLookupbyClient(clientId), x => x.value == first.ToString());
            TestEnvironment.Get<IApproval>().SaveFinal(new ApprovalModel { SubLoanIds = new[] { first }, CreatedBy = User, IsActive = true });
            Assert.Contains(TestEnvironment.Get<ISubLoanSetup>().GetSubLoanLookupbyClient(clientId), x => x.value == first.ToString());
            // The approved sub-loan appears in the full list with ParticipantId 0.
            Assert.Contains(TestEnvironment.Get<ISubLoanSetup>().GetSubLoanSetupList(), x => x.Id == first && x.ParticipantId == 0);

            // An edit is audited old -> new under the client.
            int editor = TestEnvironment.NewUser().Id;
            // The edit carries the number the loan already has, "-2", so the number does not
            // change.
            SubLoanSetupModel edit = SubLoan(clientId, ClientNo(name).Replace("-1", "-2"), (int)GlobalEnums.SubLoanType.Receivable);
            edit.Id = first;
            edit.AdvanceRate = 60m;
            edit.CreatedBy = editor;
            TestEnvironment.Get<ISubLoanSetup>().Save(edit);
            AuditTrailListModel rate = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.SubLoan_Client, editor, "AdvanceRate");
            // The old and new advance rates are 50 and 60, and the row is filed under the client.
            Assert.Equal(new[] { 50m, 60m }, new[] { decimal.Parse(rate.OldValue), decimal.Parse(rate.NewValue) });
            Assert.Equal(clientId, rate.ClientId);

            // Numbers are compared as numbers: after "-10" comes "-11", not "-10" again.
            int last = 0;
            // Nine more receivable loans, numbered "-3" up to "-11". A text sort would rank "-9"
            // above "-10" and "-11".
            for (int n = 3; n <= 11; n++)
            {
                last = CreateSubLoan(clientId, ClientNo(name), (int)GlobalEnums.SubLoanType.Receivable, approve: false);
            }
            using (var db = Db())
            {
                // The client number has only one hyphen, so Replace changes only the "-1" suffix
                // into "-11".
                Assert.Equal(ClientNo(name).Replace("-1", "-11"), db.Set<SubLoanSetup>().Single(x => x.Id == last).SubLoanNo);
            }

            // A deleted sub-loan leaves the client's loan lookup.
            Assert.Equal(1, TestEnvironment.Get<IApproval>().DeleteFinalApproval(new ApprovalModel { Ids = new int[0], SubLoanIds = new[] { last }, CreatedBy = User }).Status);
            // Read after the deletion, so the deleted loan must already be gone from the lookup.
            IEnumerable<BaseLookup> loans = TestEnvironment.Get<IClientMaintenance>().GetSubLoanforClient(clientId, false).LookupList;
            Assert.Contains(loans, x => x.value == first.ToString());
            Assert.DoesNotContain(loans, x => x.value == last.ToString());
        }

        [Fact]
        public void BankRelationshipIsSavedPendingWithItsDocumentAndApproved()
        {
            int clientId = CreateClient(TestEnvironment.Unique("Client"));
            // Here FileData is plain base64 with no data URL prefix. The stored bytes must still
            // come out as 1, 2, 3.
            ResponseModel saved = TestEnvironment.Get<IBankRelationship>().Save(new BankRelationshipModel
            {
                BankRelationshipTypeId = 1, BankRelationshipTypeValue = clientId, BankName = "First Bank", Address = "2 Bank St", City = "Austin",
                State = "TX", Zip = "78701", ABARoutingNo = 111000025, CreditTo = "Acme", AccountNo = "123456789", IsActive = true, CreatedBy = User,
                BankRelationshipDocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "void-check.txt", FileData = Convert.ToBase64String(new byte[] { 1, 2, 3 }) } }
            });
            Assert.Equal(1, saved.Status);
            BankRelationshipModel stored = TestEnvironment.Get<IBankRelationship>().GetBankRelationship(saved.Id);
            Assert.Equal("First Bank", stored.BankName);
            using (var db = Db())
            {
                // A new bank relationship waits at the BankRelationshipPending rule.
                Assert.Equal((int)GlobalEnums.WorkFlowRule.BankRelationshipPending, db.Set<BankRelationship>().Single(x => x.Id == saved.Id).WorkFlowRuleId);
                Assert.Equal(new byte[] { 1, 2, 3 }, db.Set<Document>().Single(x => x.DocumentTypeValue == saved.Id && x.DocumentTypeId == (int)GlobalEnums.DocumentType.ClientBankRelationshipDocument).FileData);
            }
            // Approving the id moves it to BankRelationshipApproved and writes a workflow
            // transaction.
            TestEnvironment.Get<IBankRelationship>().Approve(new[] { saved.Id }, User);
            using (var db = Db())
            {
                Assert.Equal((int)GlobalEnums.WorkFlowRule.BankRelationshipApproved, db.Set<BankRelationship>().Single(x => x.Id == saved.Id).WorkFlowRuleId);
                Assert.True(db.Set<WorkFlowTransaction>().Any(x => x.WorkFlowForId == saved.Id && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.BankRelationshipApproved));
            }
            // The list is asked for with the same relationship type, 1, that was used in the save.
            Assert.Contains(TestEnvironment.Get<IBankRelationship>().GetBankRelationshipList(clientId, 1), x => x.Id == saved.Id);
        }

        /// <summary>Posts a client maintenance request on a sub-loan through IClientMaintenance.Save.</summary>
        private static ResponseModel Maintain(int clientId, string clientNo, int subLoanId, int type, Action<ClientMaintenanceModel> fill)
        {
            // Fills in the fields every maintenance request shares. The fill callback then sets
            // the part for the chosen type, and the service's response is returned unchanged.
            var model = new ClientMaintenanceModel { MaintenanceTypeId = type, ClientId = clientId, ClientNo = clientNo, SubLoanSetupId = subLoanId, IsActive = true, CreatedBy = User };
            fill(model);
            return TestEnvironment.Get<IClientMaintenance>().Save(model);
        }

        [Fact]
        public void ClientListShowsApprovedClientsAndSubLoansWithTheirBalances()
        {
            string name = TestEnvironment.Unique("Client");
            // Approved by default, so the client shows in the client list.
            int clientId = CreateClient(name);
            int inventory = CreateSubLoan(clientId, ClientNo(name), (int)GlobalEnums.SubLoanType.Inventory);
            // Left unapproved so its absence from the list can be checked.
            int unapproved = CreateClient(TestEnvironment.Unique("Client"), approve: false);
            // An advance of 1,000 on the master loan (loan adjustment type 4 posts to advances).
            Assert.Equal(1, Maintain(clientId, ClientNo(name), TestEnvironment.MasterLoanId(clientId), (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment,
                m => m.LoanAdjustment = new ClientLoanAdjustMentModel { AdjustmentTypeId = 4, FeeTypeId = 0, LoanAdjustmentAmount = 1000m, Notes = "advance" }).Status);

            // The result holds two lists, one for master loans and one for sub-loans, under the
            // keys "ClientList" and "SubloanList".
            ResultModel result = TestEnvironment.Get<IClientList>().GetClientList(0, 0, 0);
            ClientListModel master = result.Datas["ClientList"].Cast<ClientListModel>().Single(x => x.ClientId == clientId);
            Assert.Equal("Receivable", master.LoanType);
            // The only posting is the 1,000 advance, so the loan balance and the client's loan
            // balance are both 1,000.
            Assert.Equal(1000m, master.LoanBalance);
            Assert.Equal(1000m, master.ClientLoanBalance);
            ClientListModel subLoan = result.Datas["SubloanList"].Cast<ClientListModel>().Single(x => x.ClientId == clientId);
            Assert.Equal(inventory, subLoan.SubLoanSetupId);
            // Nothing was posted to the inventory sub-loan, so its balance is 0.
            Assert.Equal(0m, subLoan.LoanBalance);
            // A client that was never approved is left out of the list.
            Assert.DoesNotContain(result.Datas["ClientList"].Cast<ClientListModel>(), x => x.ClientId == unapproved);
            // Filtered by loan type: the inventory sub-loan only.
            Assert.Equal(new[] { inventory }, TestEnvironment.Get<IClientList>().GetClientFilteredList(0, (int)GlobalEnums.SubLoanType.Inventory, 0).Where(x => x.ClientId == clientId).Select(x => x.SubLoanSetupId));
            // The plain client list shows this client with clientTypeId 2.
            Assert.Contains(TestEnvironment.Get<IClientList>().GetClientList(), x => x.ClientId == clientId && x.clientTypeId == 2);
        }

        [Fact]
        public void ClientStatusComputesTheArPositionAndTheLoanTypeRows()
        {
            string name = TestEnvironment.Unique("Client");
            int clientId = CreateClient(name);
            int inventory = CreateSubLoan(clientId, ClientNo(name), (int)GlobalEnums.SubLoanType.Inventory);
            int master = TestEnvironment.MasterLoanId(clientId);
            // Collateral 10,000 on the master loan, 4,000 on the inventory loan; 2,000 advanced on the master loan; set-aside 500.
            Maintain(clientId, ClientNo(name), master, (int)GlobalEnums.ClientMaintenanceType.CollateralAdjustment, m => m.CollateralAdjustment = new ClientCollateralAdjustmentModel { AdjustmentPlusAmt = 10000m, AdjustmentMinusAmt = 0m });
            Maintain(clientId, ClientNo(name), inventory, (int)GlobalEnums.ClientMaintenanceType.CollateralAdjustment, m => m.CollateralAdjustment = new ClientCollateralAdjustmentModel { AdjustmentPlusAmt = 4000m, AdjustmentMinusAmt = 0m });
            Maintain(clientId, ClientNo(name), master, (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment, m => m.LoanAdjustment = new ClientLoanAdjustMentModel { AdjustmentTypeId = 4, LoanAdjustmentAmount = 2000m });
            TestEnvironment.Get<IInEligibleSetAside>().Save(new InEligibleSetAsideModel { ClientId = clientId, Amount = 500m, Description = "dispute", CreatedBy = User });

            // Traces the figures posted above: 10,000 gross receivable − 500 set-aside = 9,500 net
            // eligible. At 80 percent that gives 7,600 available, and 2,000 has been advanced.
            ClientStatusARModel ar = TestEnvironment.Get<IClientStatus>().GetARClientStatus(clientId);
            Assert.Equal(10000m, ar.GrossReceivable);
            Assert.Equal(500m, ar.IneligibleSetAsides);
            Assert.Equal(9500m, ar.NetEligibleAR);
            Assert.Equal(7600m, ar.GrossAvailable); // 9,500 x 80 %
            Assert.Equal(2000m, ar.FundsEmployed);
            // Net available is gross available less funds employed and estimated fees. The fees
            // are read from the result because this test sets no pricing.
            Assert.Equal(7600m - 2000m - ar.EstimatedFees, ar.NetAvailable);

            ClientStatusInventoryModel row = Assert.Single(TestEnvironment.Get<IClientStatus>().GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.Inventory).ToList());
            Assert.Equal(inventory, row.Id);
            Assert.Equal(4000m, row.GrossAmount);
            Assert.Equal(2000m, row.GrossAvailable); // 4,000 x 50 %
            // The client has no equipment loan, so that type returns no rows.
            Assert.Empty(TestEnvironment.Get<IClientStatus>().GetClientStatusbyType(clientId, (int)GlobalEnums.SubLoanType.Equipment).ToList());

            ClientStatusCombinedModel combined = TestEnvironment.Get<IClientStatus>().GetCompainedClientStatus(clientId);
            // Gross collateral adds the loan types: 10,000 master + 4,000 inventory = 14,000.
            Assert.Equal(14000m, combined.GrossCollateral);
            // Gross available adds the loan types too: 7,600 receivable + 2,000 inventory = 9,600.
            Assert.Equal(9600m, combined.GrossAvailable);

            DetailIneligibleModel ineligible = TestEnvironment.Get<IClientStatus>().GetDetailIneligible(clientId);
            Assert.Equal(clientId, ineligible.ClientId);
            Assert.Equal("Receivable", ineligible.LoanType);
            // No ineligible amounts come from aging here, so the overall ineligible total is 0
            // even with a set-aside in place.
            Assert.Equal(0m, ineligible.OverallIneligibleTotal);
        }

        [Fact]
        public void IneligibleSetAsideIsSavedAuditedListedAndDeleted()
        {
            int clientId = CreateClient(TestEnvironment.Unique("Client"));
            // The save returns the set-aside's id, which the audit row below is keyed on.
            ResponseModel saved = TestEnvironment.Get<IInEligibleSetAside>().Save(new InEligibleSetAsideModel { ClientId = clientId, Amount = 750m, Description = "contra", CreatedBy = User });
            Assert.Equal(1, saved.Status);
            InEligibleSetAsideModel listed = Assert.Single(TestEnvironment.Get<IInEligibleSetAside>().GetInEligibleSetAsideList(clientId));
            Assert.Equal(750m, listed.Amount);
            using (var db = Db())
            {
                int amountDetail = db.Set<AuditDetail>().Single(x => x.AuditHeaderId == 7 && x.PropertyName == "Amount").Id;
                // The audit row under header 7 is filed under the client and stores the amount as
                // "750".
                Assert.True(db.Set<AuditTrail>().Any(x => x.AuditDetailId == amountDetail && x.AuditHeaderIdValue == saved.Id && x.ClientId == clientId && x.NewValue == "750"));
            }
            int editor = TestEnvironment.NewUser().Id;
            // Passing the existing Id makes this an update that a new editor makes.
            TestEnvironment.Get<IInEligibleSetAside>().Save(new InEligibleSetAsideModel { Id = saved.Id, ClientId = clientId, Amount = 800m, Description = "contra", CreatedBy = editor });
            AuditTrailListModel amount = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.IneligibleSetAside, editor, "Amount");
            Assert.Equal(new[] { 750m, 800m }, new[] { decimal.Parse(amount.OldValue), decimal.Parse(amount.NewValue) });
            Assert.Equal(clientId, amount.ClientId);
            // The AR status picks up the edited amount, 800, and not the first one.
            Assert.Equal(800m, TestEnvironment.Get<IClientStatus>().GetARClientStatus(clientId).IneligibleSetAsides);
            TestEnvironment.Get<IInEligibleSetAside>().Delete(saved.Id);
            // After the delete the client's list is empty.
            Assert.Empty(TestEnvironment.Get<IInEligibleSetAside>().GetInEligibleSetAsideList(clientId));
        }

        [Fact]
        public void ClientMaintenancePostsTheAdjustmentAndRecomputesTheEstimatedFee()
        {
            string name = TestEnvironment.Unique("Client");
            int clientId = CreateClient(name);
            int master = TestEnvironment.MasterLoanId(clientId);
            // The pricing is saved without IsFinal. At 36 percent over a 360-day year, with no
            // commission and an effective date one month back, each 10,000 advanced accrues 10 a
            // day.
            TestEnvironment.Get<IClientPricing>().Save(new ClientPricingModel { ClientId = clientId, InterestRate = 36m, InterestCalcDays = 360, FactCommissionRate = 0m, EffectiveDate = DateTimeOffset.Now.Date.AddMonths(-1), CreatedBy = User });

            ResponseModel posted = Maintain(clientId, ClientNo(name), master, (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment,
                m => m.LoanAdjustment = new ClientLoanAdjustMentModel { AdjustmentTypeId = 4, LoanAdjustmentAmount = 10000m, Notes = "advance" });
            Assert.Equal(1, posted.Status);
            using (var db = Db())
            {
                ClientMaintenance request = db.Set<ClientMaintenance>().Single(x => x.Id == posted.Id);
                // The success message carries the request's transaction number.
                Assert.Contains(request.TransactionNo, posted.Message);
                Transaction transaction = db.Set<Transaction>().Single(x => x.ClientId == clientId && x.TypeId == (int)GlobalEnums.TransactionType.LoanAdjustment);
                // The loan adjustment transaction books the 10,000 as advances against the master
                // loan.
                Assert.Equal(10000m, transaction.ClientAdvances);
                Assert.Equal(master, transaction.SubLoanSetupId);
                // Today's estimated fee: 10,000 x 36 % / 360 = 10 a day, for the one day of the month it was out.
                ClientEstimatedFee fee = db.Set<ClientEstimatedFee>().Where(x => x.SubLoanSetupId == master).OrderByDescending(x => x.Id).First();
                // Funds employed and advances both equal the single 10,000 advance. The fee is
                // interest only, because the commission rate is 0.
                Assert.Equal(10000m, fee.FundsEmployed);
                Assert.Equal(10000m, fee.Advances);
                Assert.Equal(10m, fee.InterestAmount);
                Assert.Equal(10m, fee.EstimatedFee);
                Assert.True(fee.IsMasterLoan);
            }
            // The AR status takes its estimated fees from this same 10.
            Assert.Equal(10m, TestEnvironment.Get<IClientStatus>().GetARClientStatus(clientId).EstimatedFees);

            // Refused: an unknown maintenance type, a client number without loans, a sub-loan of another client.
            Assert.Equal(0, Maintain(clientId, ClientNo(name), master, 99, m => { }).Status);
            // A client number with no loans is refused, even though the client id is valid.
            Assert.Equal(0, Maintain(clientId, "ZZZ99999-9", master, (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment, m => { }).Status);
            int other = CreateClient(TestEnvironment.Unique("Client"));
            // The sub-loan belongs to another client, so the request is refused with this message.
            ResponseModel wrongLoan = Maintain(clientId, ClientNo(name), TestEnvironment.MasterLoanId(other), (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment, m => { });
            Assert.Equal("Subloan is invalid.", wrongLoan.Message);

            // A user granted the ten client maintenance screens (menu 34) is offered the type of each.
            int staff = TestEnvironment.NewUser().Id;
            // Grants screen ids 221 through 230, which are ten ids.
            TestEnvironment.Get<IScreenAccess>().SetScreenAccess(Enumerable.Range(221, 10).Select(x => (long)x).ToList(), staff);
            // Each granted screen gives one action in the lookup.
            Assert.Equal(10, TestEnvironment.Get<IClientMaintenance>().GetLookup(staff).ActionList.Count());
        }
    }
}
