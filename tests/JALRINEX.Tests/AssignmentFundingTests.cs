/*
 * Integration tests call the business services obtained from TestEnvironment.Get, then open a
 * fresh JALRINEXEntities context to read the saved rows back. They check status codes, workflow
 * rules and the amounts posted to Transaction. Private helpers build each fixture through the same
 * service calls: a client with its master loan, a customer, an assignment with one invoice,
 * funding and maintenance requests, and participation sub-loans written straight to the table.
 * Names and numbers come from TestEnvironment.Unique, so tests can share one database. Several
 * tests create two or three new users because they expect an approval step to be refused to a user
 * who already acted on the same item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using JALRINEX.Repository;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>Assignments, invoices, funding and approvals.</summary>
    public class AssignmentFundingTests
    {
        /// <summary>
        /// Supplies random phone digits and the note key in NoteIsSavedAndListedWithItsAuthor.
        /// Nothing checks these values for uniqueness, so that test relies on a range of one
        /// million to avoid meeting an earlier note with the same key.
        /// </summary>
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// Each call opens a new context, so a read sees what the services saved, not entities held
        /// from an earlier query. Every caller disposes it with using.
        /// </summary>
        private static JALRINEXEntities Db()
        {
            return new JALRINEXEntities();
        }

        /// <summary>A client through the client setup jobs (TestEnvironment.NewClient), with its master loan.</summary>
        private static int NewClient(out int masterLoanId, bool approve = true, int underWriter = 1)
        {
            string name = TestEnvironment.Unique("Client");
            // The client code is the last eight characters of the unique name, upper-cased. This
            // assumes Unique returns at least eight characters; a shorter name makes Substring
            // throw.
            int clientId = TestEnvironment.NewClient(name, name.Substring(name.Length - 8).ToUpper(), approve, underWriter);
            // The master loan id is read back once setup is done, so funding, maintenance and
            // collateral checks can target that sub-loan.
            masterLoanId = TestEnvironment.MasterLoanId(clientId);
            return clientId;
        }

        /// <summary>A customer made through ICustomerDetail.Save (how-to-make-a-customer.md).</summary>
        private static int NewCustomer()
        {
            // Only the name, through Unique, and the phone vary between calls; the phone has the
            // form 214-nnn-nnnn from two random parts.
            var model = new CustomerDetailModel
            {
                CustomerName = TestEnvironment.Unique("Cust "), Address1 = "1 Main Street", City = "Dallas", State = "TX",
                Zip = "75001", Phone = "214-" + Rnd.Next(100, 999) + "-" + Rnd.Next(1000, 9999), CreatedBy = 1, IsActive = true
            };
            // CreditInsurance is not set in the initializer, so this line depends on the model
            // already holding an instance; it gets the same CreatedBy stamp as the customer.
            model.CreditInsurance.CreatedBy = 1;
            ResponseModel saved = TestEnvironment.Get<ICustomerDetail>().Save(model);
            // Status 1 is the success code throughout these services, and Id carries the key of
            // the new row.
            Assert.Equal(1, saved.Status);
            return saved.Id;
        }

        /// <summary>
        /// An assignment at AssignmentPendingReview with one document (IAssignment.SubmitAssignment) and one
        /// eligible invoice of the amount given (IInvoice.InsertInvoice).
        /// </summary>
        private static int NewAssignment(int clientId, int customerId, decimal amount, out int invoiceId, string number = null)
        {
            // TotalAmount, InvoiceSum and EligibleSum all equal the single invoice's amount, so
            // the assignment's totals agree with its one eligible invoice. The workflow rule
            // starts it at pending review, where GetAssignmentApprovalList is expected to list it.
            ResponseModel saved = TestEnvironment.Get<IAssignment>().SubmitAssignment(new AssignmentModel
            {
                ClientId = clientId, AssignmentNumber = number ?? TestEnvironment.Unique("A"), AssignmentDate = DateTimeOffset.Now.Date,
                WorkflowRuleId = (int)GlobalEnums.WorkFlowRule.AssignmentPendingReview, TotalAmount = amount, InvoiceSum = amount,
                EligibleSum = amount, Notes = "schedule", CreatedBy = 1,
                AssignmentDocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "schedule.pdf", FileData = "data:application/pdf;base64," + Convert.ToBase64String(new byte[] { 37, 80, 68, 70 }) } }
            });
            Assert.Equal(1, saved.Status);
            // The invoice is tied to the assignment by the Id that SubmitAssignment returned. It
            // is due 30 days after today, carries no discount, and its gross amount equals the
            // invoice amount.
            ResponseModel invoice = TestEnvironment.Get<IInvoice>().InsertInvoice(new InvoiceModel
            {
                ClientId = clientId, AssignmentId = saved.Id, CustomerId = customerId, DocumentType = (int)GlobalEnums.AssignmentDocType.I,
                InvoiceNo = TestEnvironment.Unique("INV"), InvoiceDate = DateTimeOffset.Now.Date, DueDate = DateTimeOffset.Now.Date.AddDays(30),
                PONumber = "PO1", IsEligible = true, InvoiceAmount = amount, GrossAmount = amount, DiscountAmount = 0m, CreatedBy = 1
            });
            Assert.Equal(1, invoice.Status);
            invoiceId = invoice.Id;
            return saved.Id;
        }

        private static string ClientNo(int clientId)
        {
            using (var db = Db())
            {
                // Single throws if the client has no MasterClientSetup row or has more than one,
                // so a client that skipped setup fails here rather than later.
                return db.Set<MasterClientSetup>().Single(x => x.ClientId == clientId).ClientNo;
            }
        }

        /// <summary>A funding request on the master loan through IClientMaintenance.Save (FundingPhase1); returns the ClientFunding id.</summary>
        internal static int RequestFunding(int clientId, int masterLoanId, decimal amount)
        {
            // Only FundingAmount varies. AvailableAmount is fixed at 90000 and the wire fee at 25,
            // and FundingIsApprovedTwiceMailedAndPostedAsAnAdvance later expects that 25 as the
            // posted Fees.
            var model = new ClientMaintenanceModel { MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.Funding, ClientId = clientId, ClientNo = ClientNo(clientId), SubLoanSetupId = masterLoanId, IsActive = true, CreatedBy = 1 };
            model.ClientFunding = new ClientFundingModel { FeeType = (int)GlobalEnums.ClientMaintenanceFeeType.Wire, AvailableAmount = 90000m, FundingAmount = amount, FeeAmount = 25m, IsEmail = true, Notes = "payroll" };
            ResponseModel saved = TestEnvironment.Get<IClientMaintenance>().Save(model);
            Assert.Equal(1, saved.Status);
            using (var db = Db())
            {
                // Save returns the maintenance id, so the ClientFunding row is found through its
                // MaintenanceId. The funding approval services take the ClientFunding id, not the
                // maintenance id.
                return db.Set<ClientFunding>().Single(x => x.MaintenanceId == saved.Id).Id;
            }
        }

        /// <summary>A client maintenance request on the master loan through IClientMaintenance.Save; returns the maintenance id.</summary>
        internal static int Maintain(int clientId, int masterLoanId, GlobalEnums.ClientMaintenanceType type, int user, Action<ClientMaintenanceModel> fill)
        {
            var model = new ClientMaintenanceModel { MaintenanceTypeId = (int)type, ClientId = clientId, ClientNo = ClientNo(clientId), SubLoanSetupId = masterLoanId, IsActive = true, CreatedBy = user };
            // fill sets the part that depends on the type, such as ClientCash, ClientTransfer or
            // TermChange, after the common fields. CreatedBy is the given user, so approval tests
            // can make the requester differ from the approver.
            fill(model);
            ResponseModel saved = TestEnvironment.Get<IClientMaintenance>().Save(model);
            // The service message is the assertion text, so a refused save reports the service's
            // own reason.
            Assert.True(saved.Status == 1, saved.Message);
            return saved.Id;
        }

        /// <summary>
        /// A participant (IParticipantSetup.Save) and an approved participation sub-loan of it at each client given
        /// (the row sub-loan setup and its approval leave, as CashParticipantTests makes it).
        /// </summary>
        private static int NewParticipant(out int[] subLoanIds, params int[] clientIds)
        {
            // An empty contact list is supplied, and only the name, city and state are given for
            // the participant.
            ResponseModel saved = TestEnvironment.Get<IParticipantSetup>().Save(new ParticipantSetupModel
            {
                CreatedBy = 1, Participant = new ParticipantModel { ParticipantName = TestEnvironment.Unique("Participant "), City = "Houston", State = "TX" },
                participantContactList = new List<ParticipantContactModel>()
            });
            Assert.Equal(1, saved.Status);
            using (var db = Db())
            {
                // The sub-loans are added straight to the context, one per client in the order
                // given, so subLoanIds[i] belongs to clientIds[i]. ToList makes the lazy Select
                // run its Add calls before SaveChanges; without it nothing would be saved.
                List<SubLoanSetup> loans = clientIds.Select(clientId => db.Set<SubLoanSetup>().Add(new SubLoanSetup
                {
                    ClientId = clientId, SubLoanType = (int)GlobalEnums.SubLoanType.Participation, ParticipantId = saved.Id,
                    ParticipantLoanTypeId = (int)GlobalEnums.SubLoanType.Receivable, ParticipantLoanNo = TestEnvironment.Unique("PL"), SubLoanNo = TestEnvironment.Unique("SL"),
                    IsActive = true, WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.SubLoanApproved, CreatedBy = 1, CreatedOn = DateTimeOffset.Now
                })).ToList();
                db.SaveChanges();
                // Entity Framework fills in the keys the database assigned during SaveChanges, so
                // the ids are only read after it.
                subLoanIds = loans.Select(x => x.Id).ToArray();
            }
            return saved.Id;
        }

        private static ResponseModel Act(int assignmentId, string flag, int user)
        {
            // Flag names the action as a string. The tests use Approved, Verification,
            // VerificationComplete and Delete, and expect an unknown flag to give Status 0.
            return TestEnvironment.Get<IAssignment>().SubmitApproverActionForAssignment(new AssignmentApproverActionModel { AssignmentId = assignmentId, Flag = flag, ActionBy = user });
        }

        /// <summary>An assignment approved by two different users, so its collateral is posted.</summary>
        private static int ApprovedAssignment(int clientId, int customerId, decimal amount, out int invoiceId)
        {
            // Two new users are needed because the first test expects a second approval by the
            // same user to be refused.
            int first = TestEnvironment.NewUser().Id, second = TestEnvironment.NewUser().Id;
            int assignmentId = NewAssignment(clientId, customerId, amount, out invoiceId);
            Assert.Equal(1, Act(assignmentId, "Approved", first).Status);
            Assert.Equal(1, Act(assignmentId, "Approved", second).Status);
            return assignmentId;
        }

        [Fact]
        public void AssignmentIsSubmittedWithItsDocumentApprovedByTwoUsersAndPostsItsCollateral()
        {
            // masterLoanId is kept to check that the posted collateral lands on the master loan.
            int clientId = NewClient(out int masterLoanId);
            int first = TestEnvironment.NewUser().Id, second = TestEnvironment.NewUser().Id;
            string number = TestEnvironment.Unique("A");
            // The number is kept so the same number can be submitted again below.
            int assignmentId = NewAssignment(clientId, NewCustomer(), 1500m, out int invoiceId, number);

            // The assignment is read back in "Edit" mode to check that both its document and its
            // invoice were stored with it.
            AssignmentModel stored = TestEnvironment.Get<IAssignment>().GetAssignmentById(assignmentId, "Edit");
            Assert.Equal("schedule.pdf", stored.AssignmentDocumentList.Single().FileName);
            Assert.Equal(invoiceId, stored.InvoiceList.Single().Id);
            Assert.Contains(TestEnvironment.Get<IAssignment>().GetAssignmentApprovalList(), x => x.AssignmentId == assignmentId);
            // Submitting again with the same number for this client gives Status 0, and nothing
            // else is saved.
            Assert.Equal(0, TestEnvironment.Get<IAssignment>().SubmitAssignment(new AssignmentModel { ClientId = clientId, AssignmentNumber = number, AssignmentDocumentList = new List<DocumentGridModel>() }).Status);

            // The first user's approval only completes the initial stage. The same user approving
            // again gets Status 0, and only the second user's approval finishes the assignment.
            Assert.Equal("Assignment inital Approval done Successfully", Act(assignmentId, "Approved", first).Message);
            Assert.Equal(0, Act(assignmentId, "Approved", first).Status);
            Assert.Equal("Assignment Approved Successfully", Act(assignmentId, "Approved", second).Message);

            using (var db = Db())
            {
                // After the second approval, the assignment's TransactionId points at the posted
                // row, which carries the full 1500 as collateral on the master loan.
                Assignment assignment = db.Set<Assignment>().Single(x => x.Id == assignmentId);
                Assert.Equal((int)GlobalEnums.WorkFlowRule.AssignmentApproved, assignment.WorkFlowRuleId);
                Transaction posted = db.Set<Transaction>().Single(x => x.Id == assignment.TransactionId);
                Assert.Equal(1500m, posted.CollateralAmount);
                Assert.Equal(masterLoanId, posted.SubLoanSetupId);
            }
            // Data comes back untyped. A wrong type maps to -1 so the assertion fails instead of
            // throwing, and 2 means both approvers are recorded.
            Assert.Equal(2, TestEnvironment.Get<IAssignment>().GetAssignmentDetails(assignmentId).Data is AssignmentLiteModel lite ? lite.ApproverDetail.Count() : -1);
        }

        [Fact]
        public void VerificationMustCompleteBeforeApprovalAndDeleteArchives()
        {
            int clientId = NewClient(out _);
            int user = TestEnvironment.NewUser().Id;
            int assignmentId = NewAssignment(clientId, NewCustomer(), 100m, out _);
            // Once verification has started, approval is refused, and the refusal is told apart
            // only by its message text.
            Assert.Equal(1, Act(assignmentId, "Verification", user).Status);
            Assert.Equal("Verification must be Completed prior to Approval", Act(assignmentId, "Approved", user).Message);
            Assert.Equal(1, Act(assignmentId, "VerificationComplete", user).Status);
            // VerificationComplete moves the assignment's status to the verification-complete
            // workflow rule.
            Assert.Equal((int)GlobalEnums.WorkFlowRule.AssignmentVerificationComplete, TestEnvironment.Get<IAssignment>().GetAssignmentDetail(assignmentId).StatusId);
            // An unknown flag gives 0, while Delete gives 2, a separate success code for a delete
            // that only archives the assignment.
            Assert.Equal(0, Act(assignmentId, "Unknown", user).Status);
            Assert.Equal(2, Act(assignmentId, "Delete", user).Status);
            using (var db = Db())
            {
                Assert.True(db.Set<Assignment>().Single(x => x.Id == assignmentId).IsArchive);
            }
        }

        [Fact]
        public void ArchivedAssignmentIsListedDeletedWithItsInvoicesAndRestored()
        {
            int clientId = NewClient(out _);
            int assignmentId = NewAssignment(clientId, NewCustomer(), 700m, out int invoiceId);
            // The Delete action archives the assignment; its return value is not checked here.
            Act(assignmentId, "Delete", 1);

            // Filtered by client, the archive list holds exactly this assignment with its amount
            // of 700.
            AssignmentArchiveListModel row = TestEnvironment.Get<IAssignmentArchiveList>().getAssignmentArchiveFilteredList(new AssignmentArchiveSearchModel { ClientId = clientId }).Single();
            Assert.Equal(assignmentId, row.Id);
            Assert.Equal(700m, row.Amount);
            // A FromDollar of 701 sits just above that amount, so the list must come back empty.
            Assert.Empty(TestEnvironment.Get<IAssignmentArchiveList>().getAssignmentArchiveFilteredList(new AssignmentArchiveSearchModel { ClientId = clientId, FromDollar = 701m }));

            // The delete keeps the rows but clears IsActive on the assignment and on its invoice.
            TestEnvironment.Get<IAssignmentArchiveList>().deleteAssignmentsArchiveList(new DeleteBaseModel { Ids = new[] { assignmentId }, DeletedBy = 1 });
            using (var db = Db())
            {
                Assert.False(db.Set<Assignment>().Single(x => x.Id == assignmentId).IsActive);
                Assert.False(db.Set<Invoice>().Single(x => x.Id == invoiceId).IsActive);
            }
            // Restore takes its ids as Id and the user as restoredBy. It reactivates the
            // assignment and also clears IsArchive.
            TestEnvironment.Get<IAssignmentArchiveList>().restoreAssignmentsArchiveList(new RestoreModel { Id = new[] { assignmentId }, restoredBy = 1 });
            using (var db = Db())
            {
                Assignment restored = db.Set<Assignment>().Single(x => x.Id == assignmentId);
                Assert.True(restored.IsActive);
                Assert.False(restored.IsArchive);
            }
        }

        [Fact]
        public void InvoiceOfAnApprovedAssignmentIsLookedUpRefusedTwiceAndDeleted()
        {
            int clientId = NewClient(out _);
            int customerId = NewCustomer();
            // The invoice comes from an approved assignment, the state in which these look-ups are
            // checked.
            int assignmentId = ApprovedAssignment(clientId, customerId, 250m, out int invoiceId);
            string invoiceNo;
            using (var db = Db())
            {
                invoiceNo = db.Set<Invoice>().Single(x => x.Id == invoiceId).InvoiceNo;
            }
            // The customer look-up lists only this customer, and its value is the customer id as a
            // string.
            Assert.Equal(customerId.ToString(), TestEnvironment.Get<IInvoice>().getCustomerLookUpforInvoiceEligibility(clientId).Single().value);
            Assert.Equal(250m, TestEnvironment.Get<IInvoice>().getInvoiceListForClientMaintenance(new InvoiceEligibilityModel { ClientId = clientId, CustomerId = customerId }).Single().GrossAmount);
            // Looked up by its number, the invoice comes back with its id as the value.
            Assert.Equal(invoiceId, TestEnvironment.Get<IInvoice>().getInvoiceLookup(invoiceNo).Single().value);
            Assert.NotNull(TestEnvironment.Get<IInvoice>().getInvoiceDetails(invoiceId).CustomerName);
            // The invoice-number look-ups of the invoice and term-change screens list it once the customer is linked.
            TestEnvironment.Get<ICustomerClientRelationship>().SaveCustClientRelationship(new CustomerClientRelationshipModel { ClientId = clientId, CustomerId = customerId.ToString(), CreatedBy = 1, IsActive = true });
            Assert.Equal(invoiceNo, TestEnvironment.Get<IInvoice>().getInvoiceNoLookup(clientId, customerId).Single().value);
            // ITerms' look-up takes 0 as its second argument and returns the invoice number in
            // text, not value.
            Assert.Equal(invoiceNo, TestEnvironment.Get<ITerms>().getInvoiceNoLookup(clientId, 0).Single().text);
            // The same number in lower case is refused with Status 0, so the duplicate check here
            // does not depend on case.
            Assert.Equal(0, TestEnvironment.Get<IInvoice>().InsertInvoice(new InvoiceModel { ClientId = clientId, AssignmentId = assignmentId, CustomerId = customerId, InvoiceNo = invoiceNo.ToLower(), IsEligible = true, CreatedBy = 1 }).Status);

            // DeleteInvoice removes the row itself, unlike the archive delete, which only clears
            // IsActive.
            Assert.Equal(1, TestEnvironment.Get<IInvoice>().DeleteInvoice(invoiceId).Status);
            using (var db = Db())
            {
                Assert.False(db.Set<Invoice>().Any(x => x.Id == invoiceId));
            }
        }

        [Fact]
        public void NonFactoredCashIsListedByInvoiceAndSummedByCustomer()
        {
            int clientId = NewClient(out int masterLoanId);
            int customerId = NewCustomer();
            // The customer is linked to the client first; GetCustomerNameList at the end expects
            // exactly this customer.
            TestEnvironment.Get<ICustomerClientRelationship>().SaveCustClientRelationship(new CustomerClientRelationshipModel { ClientId = clientId, CustomerId = customerId.ToString(), CreatedBy = 1, IsActive = true });
            // Two cash applications of 150 and 50. Each lists no invoices, so the whole check
            // amount is non-factored cash.
            foreach (decimal amount in new[] { 150m, 50m })
            {
                Maintain(clientId, masterLoanId, GlobalEnums.ClientMaintenanceType.CashApplication, 1, m => m.ClientCash = new ClientCashModel
                {
                    ClientId = clientId, CustomerId = customerId, CheckNo = TestEnvironment.Unique("CHK"), CheckAmount = amount, NonFactoredCash = amount,
                    InvoiceList = new List<ClientCashInvoiceModel>(),
                    DocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "check.pdf", FileData = "data:application/pdf;base64,JVBERg==" } }
                });
            }

            var search = new NonFactoredInvoiceModel { ClientId = clientId };
            // Per-invoice rows are sorted before the comparison because their order is not fixed,
            // and a null amount counts as 0.
            Assert.Equal(new[] { 50m, 150m }, TestEnvironment.Get<INonFactoredInvoice>().GetNonFactoredFilteredInvoiceList(search).Select(x => x.NonFactoredAmount ?? 0).OrderBy(x => x));
            // The customer view sums both checks, 150 + 50 = 200, into a single row.
            Assert.Equal(200m, TestEnvironment.Get<INonFactoredInvoice>().GetNonFactoredFilteredCustomerList(search).Single().NonFactoredAmount);
            // A paid-from date of tomorrow falls after both checks, so nothing is listed.
            Assert.Empty(TestEnvironment.Get<INonFactoredInvoice>().GetNonFactoredFilteredInvoiceList(new NonFactoredInvoiceModel { ClientId = clientId, Paid_FromDate = DateTimeOffset.Now.AddDays(1) }));
            Assert.Equal(customerId, TestEnvironment.Get<INonFactoredInvoice>().GetCustomerNameList(clientId).Single().value);
        }

        [Fact]
        public void NoteIsSavedAndListedWithItsAuthor()
        {
            int user = TestEnvironment.NewUser().Id;
            int typeValue = Rnd.Next(1000000, 2000000);
            // The note is filed under the client-cash note type with the random key, so reading by
            // type and key finds only this note.
            Assert.Equal(1, TestEnvironment.Get<INotesHistory>().SaveNotes(new NotesHistoryModel { TypeId = (int)GlobalEnums.NotesType.ClientCash, TypeValue = typeValue, Notes = "called the client", CreatedBy = user }).Status);
            NotesHistoryListModel note = TestEnvironment.Get<INotesHistory>().GetNotesHistoryList((int)GlobalEnums.NotesType.ClientCash, typeValue).Single();
            Assert.Equal("called the client", note.Notes);
            // The author's name is checked only by its "Staff " prefix.
            Assert.StartsWith("Staff ", note.CreatedByName);
        }

        [Fact]
        public void FundingIsApprovedTwiceMailedAndPostedAsAnAdvance()
        {
            int clientId = NewClient(out int masterLoanId);
            string company;
            using (var db = Db())
            {
                company = db.Set<ClientDetail>().Single(x => x.Id == clientId).CompanyName;
            }
            // A contact is saved for the client before funding is requested; its result is not
            // checked.
            TestEnvironment.Get<IClientContact>().Save(new ClientContactModel { ClientId = clientId, FirstName = "Dana", LastName = "Lee", Email = "dana@example.com", IsActive = true, CreatedBy = 1 });
            int approver = TestEnvironment.NewUser().Id;
            int fundingId = RequestFunding(clientId, masterLoanId, 5000m);

            // The new request is waiting in the first approval queue, listed under the client's
            // company name with Wire as the fee type name.
            ClientFundingApprovalModel queued = TestEnvironment.Get<IClientFunding>().GetFundingforApprovalI().Single(x => x.Id == fundingId);
            Assert.Equal(company, queued.ClientName);
            Assert.Equal("Wire", queued.FeeTypeName);
            Assert.Equal(5000m, queued.FundingAmount);

            // The first-stage approval succeeds once; repeating it for the same id gives Status 0.
            Assert.Equal(1, TestEnvironment.Get<IClientFunding>().ApproveFundingI(new ApprovalModel { Ids = new[] { fundingId }, CreatedBy = approver }).Status);
            Assert.Equal(0, TestEnvironment.Get<IClientFunding>().ApproveFundingI(new ApprovalModel { Ids = new[] { fundingId }, CreatedBy = approver }).Status);
            // Exactly one captured mail mentions the company. It must hold the funding mail
            // address and the amount written as $5,000.00.
            string mail = TestEnvironment.MailsWith(company).Single();
            Assert.Contains("funding@jalrinex.local", mail);
            Assert.Contains("$5,000.00", mail);
            Assert.DoesNotContain(TestEnvironment.Get<IClientFunding>().GetFundingforApprovalI(), x => x.Id == fundingId);
            // Once past stage I, the request leaves that queue and shows in stage II with the
            // first approver's name.
            Assert.StartsWith("Staff ", TestEnvironment.Get<IClientFunding>().GetFundingforApprovalII().Single(x => x.Id == fundingId).ApprovarName);

            // Stage II funds 4800, less than the 5000 requested. The advance posts the funded
            // 4800, not the request, with the 25 wire fee set in RequestFunding as Fees.
            Assert.Equal(1, TestEnvironment.Get<IClientFunding>().FundingApprovalII(new[] { new ClientFundingApprovalIIModel { Id = fundingId, AmountFunded = 4800m, FundDate = DateTimeOffset.Now.Date, ReferenceNo = "WIRE42", CreatedBy = approver } }).Status);
            using (var db = Db())
            {
                Transaction advance = db.Set<Transaction>().Single(x => x.TypeId == (int)GlobalEnums.TransactionType.ClientFunding && x.TypeValue == fundingId);
                Assert.Equal(4800m, advance.ClientAdvances);
                Assert.Equal(25m, advance.Fees);
                Assert.Equal(masterLoanId, advance.SubLoanSetupId);
            }
            // The funding history for the client has one row, showing the funded amount and the
            // wire reference.
            FundingHistoryListModel history = TestEnvironment.Get<IClientFunding>().GetClientFundingHistory(new FundingHistorySearchModel { ClientId = clientId }).Single();
            Assert.Equal(4800m, history.AmountApproved);
            Assert.Equal("WIRE42", history.ReferenceNumber);
        }

        [Fact]
        public void DeleteClientFundSwitchesOffTheSelectedFundingsAndTheirRequests()
        {
            int clientId = NewClient(out int masterLoanId);
            int[] fundings = { RequestFunding(clientId, masterLoanId, 100m), RequestFunding(clientId, masterLoanId, 200m) };
            List<ClientFundRecords> selected;
            using (var db = Db())
            {
                // ToList fetches the rows first, so the projection into ClientFundRecords runs in
                // memory rather than inside the database query.
                selected = db.Set<ClientFunding>().Where(x => fundings.Contains(x.Id)).ToList().Select(x => new ClientFundRecords { Id = x.Id, MaintenanceId = x.MaintenanceId }).ToList();
            }
            // Both fundings are deleted in one call, which reports Status 1 for the batch.
            Assert.Equal(1, TestEnvironment.Get<IClientFunding>().DeleteClientFund(new ClientFundDeleteModel { SelectedRecords = selected, UserId = 1 }).Status);
            using (var db = Db())
            {
                // Neither funding stays active, nor does the maintenance request behind each,
                // found through MaintenanceId.
                Assert.False(db.Set<ClientFunding>().Any(x => fundings.Contains(x.Id) && x.IsActive));
                int?[] requests = selected.Select(x => x.MaintenanceId).ToArray();
                Assert.False(db.Set<ClientMaintenance>().Any(x => requests.Contains(x.Id) && x.IsActive));
            }
        }

        [Fact]
        public void FundingApprovalQueueShowsEachStage()
        {
            int clientId = NewClient(out int masterLoanId);
            int waiting = RequestFunding(clientId, masterLoanId, 100m);
            int approved = RequestFunding(clientId, masterLoanId, 200m);
            // Only the second request passes stage I; the first is left waiting.
            TestEnvironment.Get<IClientFunding>().ApproveFundingI(new ApprovalModel { Ids = new[] { approved }, CreatedBy = 1 });

            // One call returns every queue: the waiting request sits only in stage I, and the
            // approved one only in stage II.
            FundingApprovalModel queue = TestEnvironment.Get<IFundingApproval>().GetFundingApprovalList();
            Assert.Contains(queue.ClientFundingApprovalI, x => x.Id == waiting && x.ClientId == clientId);
            Assert.DoesNotContain(queue.ClientFundingApprovalI, x => x.Id == approved);
            Assert.Equal(200m, queue.ClientFundingApprovalII.Single(x => x.Id == approved).FundingAmount);
            Assert.NotNull(queue.ParticipantFundingApprovalI);
            Assert.Contains(TestEnvironment.Get<IFundingApproval>().GetFundingforApprovalII(), x => x.Id == approved);
        }

        [Fact]
        public void NewClientPassesPhaseIPhaseIIAndFinalApprovalOrIsDeleted()
        {
            int underwriterUser = TestEnvironment.NewUser().Id;
            // An underwriter is registered for a new user. Its UnderWriter id, not the user id, is
            // what client setup takes.
            Assert.Equal(1, TestEnvironment.Get<IUnderWriter>().Save(new UnderWriterModel { UserId = underwriterUser, CreatedBy = 1 }).Status);
            int underWriter = TestEnvironment.Get<IUnderWriter>().GetUnderWriterList().Single(x => x.UserId == underwriterUser).Id;
            int clientId = NewClient(out _, approve: false, underWriter: underWriter);
            int dropped = NewClient(out _, approve: false);
            // The local function asks TestEnvironment for the service again on every use.
            IApproval Approval() { return TestEnvironment.Get<IApproval>(); }

            Assert.Contains(Approval().GetApprovalPhaseIList(), x => x.Id == clientId);
            Approval().Save(new ApprovalModel { Ids = new[] { clientId, dropped }, CreatedBy = 1 });
            // After phase I, the client appears in the phase II list under the underwriter's name.
            Assert.StartsWith("Staff ", Approval().GetApprovalPhaseIIList().Single(x => x.Id == clientId).Underwriter);
            Approval().SaveApprovalII(new ApprovalModel { Ids = new[] { clientId, dropped }, CreatedBy = 1 });
            // The final approval list shows the values this test expects from
            // TestEnvironment.NewClient's setup: Master Client, Receivable and a credit limit of
            // 250000.
            FinalApprovalModel final = Approval().GetFinalApprovalList().Single(x => x.ClientId == clientId);
            Assert.Equal("Master Client", final.ClientType);
            Assert.Equal("Receivable", final.LoanType);
            Assert.Equal(250000m, final.CreditLimit);

            // Only the first client is given final approval; the second is deleted.
            Approval().SaveFinal(new ApprovalModel { Ids = new[] { clientId }, CreatedBy = 1 });
            Approval().DeleteFinalApproval(new ApprovalModel { Ids = new[] { dropped }, CreatedBy = 1 });
            using (var db = Db())
            {
                ClientDetail approved = db.Set<ClientDetail>().Single(x => x.Id == clientId);
                // The approved client reaches ClientApproved with UnderwriterClearedOn stamped,
                // while the deleted one is only made inactive.
                Assert.Equal((int)GlobalEnums.WorkFlowRule.ClientApproved, approved.WorkFlowRuleId);
                Assert.NotNull(approved.UnderwriterClearedOn);
                Assert.False(db.Set<ClientDetail>().Single(x => x.Id == dropped).IsActive);
            }
            // Neither client stays in the final list, whether it was approved or deleted.
            Assert.DoesNotContain(Approval().GetFinalApprovalList(), x => x.ClientId == clientId || x.ClientId == dropped);
        }

        [Fact]
        public void ChargeBackIsRefusedToItsRequesterAndApprovedByAnotherUser()
        {
            int clientId = NewClient(out int masterLoanId);
            int customerId = NewCustomer(), requester = TestEnvironment.NewUser().Id, approver = TestEnvironment.NewUser().Id;
            ApprovedAssignment(clientId, customerId, 600m, out int invoiceId);
            string code = TestEnvironment.Unique("CB");
            // A unique charge-back code is created. Save's response is not used, so the id is
            // found again by the code.
            TestEnvironment.Get<IChargeBackCode>().Save(new ChargeBackCodeModel { ChargeBackCode = code, IsActive = true, CreatedBy = 1 });
            int codeId = TestEnvironment.Get<IChargeBackCode>().GetChargeBackCodeList().Single(x => x.ChargeBackCode == code).Id;
            // The requester files a dilutive charge-back against the whole 600 invoice.
            Maintain(clientId, masterLoanId, GlobalEnums.ClientMaintenanceType.ChargeBackDilutive, requester, m => m.ClientChargeBack = new ClientChargeBackModel
            {
                ClientId = clientId, CustomerId = customerId, ChargeBackCodeId = codeId, Notes = "short shipped",
                ChargeBackInvoiceList = new[] { new ClientCashInvoiceModel { Id = invoiceId, CustomerId = customerId, InvoiceAmount = 600m } }
            });

            // The phase 1 list is shared with other tests, so the row is picked out by this
            // invoice and by having a client name.
            ChargeBackApprovalOverallListModel pending = TestEnvironment.Get<IApproval>().GetChargeBackApprovalOverallList((int)GlobalEnums.WorkFlowRule.ClientChargeBackPhase1).Single(x => x.ClientName != null && x.InvoiceId == invoiceId);
            Assert.Equal(600m, pending.InvoiceAmountTotal);
            Assert.Equal("Dilutive", pending.ChargeBackType);
            var selection = new List<ChargeBackApprovalSelectedListModel> { new ChargeBackApprovalSelectedListModel { Id = pending.Id, InvoiceId = invoiceId, CurrentWorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.ClientChargeBackPhase1 } };

            // The requester's own approval gives Status 0; the other user's gives 1.
            Assert.Equal(0, TestEnvironment.Get<IApproval>().AppOrDelClientChargeBacks(new ChargeBackApproveDeleteModel { selectedChargeBacks = selection, UserId = requester, IsActive = true, IsApproved = true }).Status);
            Assert.Equal(1, TestEnvironment.Get<IApproval>().AppOrDelClientChargeBacks(new ChargeBackApproveDeleteModel { selectedChargeBacks = selection, UserId = approver, IsActive = true, IsApproved = true }).Status);
            using (var db = Db())
            {
                // Approval marks the invoice as charged back and posts collateral of -600, the
                // negative of the invoice amount.
                Assert.True(db.Set<Invoice>().Single(x => x.Id == invoiceId).IsChargeBack);
                Assert.Equal(-600m, db.Set<Transaction>().Single(x => x.TypeId == (int)GlobalEnums.TransactionType.ChargeBackDilutive && x.TypeValue == pending.Id).CollateralAmount);
            }
        }

        [Fact]
        public void ClientTransferIsRefusedToItsRequesterAndApprovedIntoTwoAdvances()
        {
            int fromClient = NewClient(out int fromLoan);
            int toClient = NewClient(out int toLoan);
            int requester = TestEnvironment.NewUser().Id, approver = TestEnvironment.NewUser().Id;
            // The requester asks for 300, and the later approver asks for a separate 50, so each
            // user has a transfer of their own.
            Maintain(fromClient, fromLoan, GlobalEnums.ClientMaintenanceType.Transfer, requester, m => m.ClientTransfer = new ClientTransferModel { ToClientId = toClient, ToSubLoanSetupId = toLoan, TransferAmount = 300m, Notes = "move" });
            Maintain(fromClient, fromLoan, GlobalEnums.ClientMaintenanceType.Transfer, approver, m => m.ClientTransfer = new ClientTransferModel { ToClientId = toClient, ToSubLoanSetupId = toLoan, TransferAmount = 50m, Notes = "own" });

            List<ClientTransferListModel> transfers = TestEnvironment.Get<IApproval>().GetClientTransferList().Where(x => x.FromClientId == fromClient).ToList();
            ClientTransferListModel pending = transfers.Single(x => x.TransferAmount == 300m);
            ClientTransferListModel own = transfers.Single(x => x.TransferAmount == 50m);
            Assert.Equal(300m, pending.TransferAmount);
            Assert.Equal("Receivable", pending.SubLoanType);
            var record = new List<OtherApprovalRecord> { new OtherApprovalRecord { Id = pending.Id, FromClientId = fromClient, FromSubLoanSetupId = fromLoan, ToClientId = toClient, ToSubLoanSetupId = toLoan, TransferAmount = 300m, Notes = "move" } };

            // Approving one's own request gives Status 0 and posts nothing.
            Assert.Equal(0, TestEnvironment.Get<IApproval>().AppOrDelClientTransfer(new OtherApprovalUpdateModel { selctedClientTransfers = record, UserId = requester, IsActive = true, IsApproved = true }).Status);
            // The approver's own transfer, listed first, is refused to them (Status 0); the one after it is approved and posted.
            record.Insert(0, new OtherApprovalRecord { Id = own.Id, FromClientId = fromClient, FromSubLoanSetupId = fromLoan, ToClientId = toClient, ToSubLoanSetupId = toLoan, TransferAmount = 50m, Notes = "own" });
            Assert.Equal(0, TestEnvironment.Get<IApproval>().AppOrDelClientTransfer(new OtherApprovalUpdateModel { selctedClientTransfers = record, UserId = approver, IsActive = true, IsApproved = true }).Status);
            using (var db = Db())
            {
                // The approved 300 posts as +300 advances for the sending client and -300 for the
                // receiving client, both keyed by the transfer's id. The refused 50 posts no
                // transfer row.
                Assert.Equal(300m, db.Set<Transaction>().Single(x => x.TypeValue == pending.Id && x.ClientId == fromClient).ClientAdvances);
                Assert.Equal(-300m, db.Set<Transaction>().Single(x => x.TypeValue == pending.Id && x.ClientId == toClient).ClientAdvances);
                Assert.False(db.Set<Transaction>().Any(x => x.TypeValue == own.Id && x.TypeId == (int)GlobalEnums.TransactionType.ClientTransfer));
            }
            // Once approved, the transfer leaves the pending list.
            Assert.DoesNotContain(TestEnvironment.Get<IApproval>().GetClientTransferList(), x => x.Id == pending.Id);

            // The participant gets a participation sub-loan at each client: loans[0] at the
            // sending client and loans[1] at the receiving one.
            int participantId = NewParticipant(out int[] loans, fromClient, toClient);
            Assert.Equal(1, TestEnvironment.Get<IParticipantMaintenance>().Save(new ParticipantMaintenanceModel
            {
                ParticipantMaintenanceTypeId = (int)GlobalEnums.Participant_MaintenanceTypes.Transfer, ParticipantId = participantId, ClientId = fromClient,
                SubLoanSetupId = loans[0], TransactionDate = DateTimeOffset.Now, CreatedBy = requester,
                ParticipantTransfer = new ParticipantTransferModel { ToClientId = toClient, ToSubLoanSetupId = loans[1], TransferAmount = 120m, Notes = "share" }
            }).Status);
            // The participant transfer shows in the approval list with its 120 and the
            // Participation sub-loan type.
            ParticipantApprovalModel share = TestEnvironment.Get<IApproval>().GetParticipantApprovalList().Single(x => x.participantId == participantId);
            Assert.Equal(120m, share.TransferAmount);
            Assert.Equal("Participation", share.SubLoanType);
            var shares = new List<OtherApprovalRecord> { new OtherApprovalRecord { Id = share.Id, FromClientId = fromClient, FromSubLoanSetupId = loans[0], ToClientId = toClient, ToSubLoanSetupId = loans[1], TransferAmount = 120m, Notes = "share", participantId = participantId } };

            // The same rule applies to participant transfers: the requester is refused and another
            // user succeeds.
            Assert.Equal(0, TestEnvironment.Get<IApproval>().AppOrDelParticipantTransfer(new OtherApprovalUpdateModel { selectedParticipantTransfers = shares, UserId = requester, IsActive = true, IsApproved = true }).Status);
            Assert.Equal(1, TestEnvironment.Get<IApproval>().AppOrDelParticipantTransfer(new OtherApprovalUpdateModel { selectedParticipantTransfers = shares, UserId = approver, IsActive = true, IsApproved = true }).Status);
            using (var db = Db())
            {
                // Both legs are tagged with the participant: +120 on the sending client's sub-loan
                // and -120 on the receiving client's.
                List<Transaction> posted = db.Set<Transaction>().Where(x => x.TypeId == (int)GlobalEnums.TransactionType.ParticipantTransfer && x.TypeValue == share.Id && x.ParticipantId == participantId).ToList();
                Assert.Equal(120m, posted.Single(x => x.ClientId == fromClient && x.SubLoanSetupId == loans[0]).ClientAdvances);
                Assert.Equal(-120m, posted.Single(x => x.ClientId == toClient && x.SubLoanSetupId == loans[1]).ClientAdvances);
            }
            Assert.DoesNotContain(TestEnvironment.Get<IApproval>().GetParticipantApprovalList(), x => x.Id == share.Id);
        }

        [Fact]
        public void TermChangeIsListedAndItsApprovalMovesTheDueDate()
        {
            int clientId = NewClient(out int masterLoanId);
            int customerId = NewCustomer();
            ApprovedAssignment(clientId, customerId, 400m, out int invoiceId);
            // The invoice was due 30 days after today, and the change moves it to 60 days.
            DateTimeOffset revised = DateTimeOffset.Now.Date.AddDays(60);
            Maintain(clientId, masterLoanId, GlobalEnums.ClientMaintenanceType.TermChange, 1, m => m.TermChange = new TermChangeModel
            {
                ClientId = clientId, CustomerId = customerId, DueDate = revised, Notes = "extended", CreatedBy = 1,
                selectedinvoices = new List<ClientTermChangeInvoiceModel> { new ClientTermChangeInvoiceModel { InvoiceId = invoiceId, DueDate = DateTimeOffset.Now.Date.AddDays(30) } }
            });

            TermChangeApprovalListModel pending = TestEnvironment.Get<IApproval>().GetTermChangeApprovalList().Single(x => x.InvoiceId == invoiceId);
            Assert.Equal(revised, pending.RevisedDueDate);
            Assert.Equal(400m, pending.InvoiceAmount);
            // The list model's Id goes through a cast to become the record's int Id.
            var record = new List<TermsChangeRecord> { new TermsChangeRecord { Id = (int)pending.Id, InvoiceId = invoiceId, RevisedDueDate = revised } };
            // User 1 both requested and approves this change, and the test still expects success,
            // unlike the charge-back and transfer approvals above.
            Assert.Equal(1, TestEnvironment.Get<IApproval>().AppOrDelTermsChange(new TermsChangeUpdateModel { selctedTermChanges = record, UserId = 1, IsActive = true, IsApproved = true }).Status);
            using (var db = Db())
            {
                // Approval writes the revised date to the invoice's InvoiceDueDate and removes the
                // change from the list.
                Assert.Equal(revised, db.Set<Invoice>().Single(x => x.Id == invoiceId).InvoiceDueDate);
            }
            Assert.DoesNotContain(TestEnvironment.Get<IApproval>().GetTermChangeApprovalList(), x => x.InvoiceId == invoiceId);
        }

        [Fact]
        public void ContingentLiabilityIsIssuedWithItsPdfLetterThenReleasedAndClosedByTwoOtherUsers()
        {
            int clientId = NewClient(out int masterLoanId);
            int requester = TestEnvironment.NewUser().Id, approver = TestEnvironment.NewUser().Id, closer = TestEnvironment.NewUser().Id;
            // The first liability type from the look-up is used; its value is a string, so it is
            // parsed to get the type id.
            BaseLookup type = TestEnvironment.Get<IContingentLiability>().getLiabilityTypeLookUp().First();
            string control = TestEnvironment.Unique("CTL");
            // A factory gives each use its own model with the same control number. The fees add up
            // as 100 + 50 + 0 = 150.
            Func<ContingentLiabilityModel> liability = () => new ContingentLiabilityModel
            {
                ClientId = clientId, ClientName = "Acme", LiabilityTypeId = int.Parse(type.value), LiabilityTypeName = type.text, ControlNumber = control,
                Beneficiary = "Port Authority", Collateral = "Receivables", LiabilityAmount = 10000m, IssuanceFee = 100m, DocumentationFee = 50m,
                AmendmentFee = 0m, TotalFee = 150m, IssueDate = DateTimeOffset.Now.Date, ExpirationDate = DateTimeOffset.Now.Date.AddYears(1),
                SupportingDocumentList = new List<DocumentGridModel>()
            };
            int maintenanceId = Maintain(clientId, masterLoanId, GlobalEnums.ClientMaintenanceType.ContingentLiability, requester, m => m.ContingentLiability = liability());

            // With 0 as its first argument, the check finds the control number that was just
            // saved.
            Assert.True(TestEnvironment.Get<IContingentLiability>().IsControlNumberPresent(0, control));
            var refused = new ClientMaintenanceModel { MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.ContingentLiability, ClientId = clientId, ClientNo = ClientNo(clientId), SubLoanSetupId = masterLoanId, CreatedBy = requester, ContingentLiability = liability() };
            // A second request reusing the control number is refused with Status 0.
            Assert.Equal(0, TestEnvironment.Get<IClientMaintenance>().Save(refused).Status);
            ContingentLiabilityQueueModel queued = TestEnvironment.Get<IContingentLiability>().getContingentQueueList().Single(x => x.ControlNumber == control);
            Assert.Equal(10000m, queued.LiabilityAmount);
            using (var db = Db())
            {
                // The generated letter is found by document type, description and the liability
                // id. Its first four bytes must read %PDF, the PDF file signature.
                byte[] letter = db.Set<Document>().Single(x => x.DocumentTypeId == (int)GlobalEnums.DocumentType.ContingentLiabilityDocument && x.Description == "Contingent Liability Generated Documents" && x.DocumentTypeValue == queued.Id).FileData;
                Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(letter, 0, 4));
            }

            // The model's constructor is private: the web host's model binder makes it by reflection.
            Func<string, int, List<int>, ContingentLiabilityApprovalModel> approval = (flag, user, ids) =>
            {
                var model = (ContingentLiabilityApprovalModel)Activator.CreateInstance(typeof(ContingentLiabilityApprovalModel), true);
                model.Flag = flag;
                model.CreatedBy = user;
                model.ContingentLiabilities = ids;
                return model;
            };
            // Release and close: each step is refused to the user who stamped the step before.
            Assert.Contains(TestEnvironment.Get<IContingentLiability>().getContingentReleaseList(), x => x.Id == queued.Id);
            // Release is refused to the requester and accepted from the approver. That moves the
            // liability out of the queue and into the release-and-close-initiated list.
            Assert.Equal(0, TestEnvironment.Get<IContingentLiability>().ContingentLiabilityApproval(approval("Release", requester, new List<int> { queued.Id })).Status);
            Assert.Equal(1, TestEnvironment.Get<IContingentLiability>().ContingentLiabilityApproval(approval("Release", approver, new List<int> { queued.Id })).Status);
            Assert.DoesNotContain(TestEnvironment.Get<IContingentLiability>().getContingentQueueList(), x => x.Id == queued.Id);
            Assert.StartsWith("Staff ", TestEnvironment.Get<IContingentLiability>().getContingentQueueReleaseAndCloseInitiatedList().Single(x => x.Id == queued.Id).CreatedByName);

            // Approval is refused to the approver who released it and accepted from the third
            // user, the closer.
            Assert.Equal(0, TestEnvironment.Get<IContingentLiability>().ContingentLiabilityApproval(approval("Approve", approver, new List<int> { queued.Id })).Status);
            Assert.Equal(1, TestEnvironment.Get<IContingentLiability>().ContingentLiabilityApproval(approval("Approve", closer, new List<int> { queued.Id })).Status);
            // An empty id list gives Status 0.
            Assert.Equal(0, TestEnvironment.Get<IContingentLiability>().ContingentLiabilityApproval(approval("Approve", approver, new List<int>())).Status);
            Assert.DoesNotContain(TestEnvironment.Get<IContingentLiability>().getContingentQueueReleaseAndCloseInitiatedList(), x => x.Id == queued.Id);
            using (var db = Db())
            {
                // The liability ends at the approved rule, and its workflow history holds exactly
                // two steps in order: initiated, then approved.
                Assert.Equal((int)GlobalEnums.WorkFlowRule.ContingentReleaseAndCloseApproved, db.Set<ContingentLiability>().Single(x => x.Id == queued.Id).WorkFlowRuleId);
                Assert.Equal(new[] { (int)GlobalEnums.WorkFlowRule.ContingentReleaseAndCloseInitiated, (int)GlobalEnums.WorkFlowRule.ContingentReleaseAndCloseApproved },
                    db.Set<WorkFlowTransaction>().Where(x => x.WorkFlowId == (int)GlobalEnums.WorkFlow.ContingentLiability && x.WorkFlowForId == queued.Id).OrderBy(x => x.Id).Select(x => x.WorkFlowRuleId).ToArray());
            }
        }

        [Fact]
        public void BeginningCollateralIsTheCollateralPostedOnTheSubLoanAndLookupsListTheTypes()
        {
            int clientId = NewClient(out int masterLoanId);
            // Before any assignment is approved, the beginning collateral on the master loan is 0.
            Assert.Equal(0m, TestEnvironment.Get<IClientCollateralAdjustment>().GetBeginningCollateralAdjustment(clientId, masterLoanId));
            ApprovedAssignment(clientId, NewCustomer(), 900m, out _);
            ApprovedAssignment(clientId, NewCustomer(), 100m, out _);
            // Two approved assignments post 900 + 100 = 1000 of collateral on the master loan.
            Assert.Equal(1000m, TestEnvironment.Get<IClientCollateralAdjustment>().GetBeginningCollateralAdjustment(clientId, masterLoanId));

            // Look-up values are strings: FeeAdjustment is listed with the value "1".
            Assert.Contains(TestEnvironment.Get<IClientLoanAdjustment>().GetAdjustmentTypeLookup(), x => x.text == "FeeAdjustment" && x.value == "1");
            // The fee types offered for a fee adjustment include Annual Fees but not Factoring
            // Charge.
            List<BaseLookup> fees = TestEnvironment.Get<IClientLoanAdjustment>().GetFeeTypeLookup((int)GlobalEnums.AdjustmentType.FeeAdjustment).ToList();
            Assert.Contains(fees, x => x.text == "Annual Fees");
            Assert.DoesNotContain(fees, x => x.text == "Factoring Charge");
        }
    }
}
