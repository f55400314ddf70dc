/*
 * Exercises the cash, charge-back and participant services end to end against a real database.
 * Each test builds its own client, customer, assignment, invoice, maintenance, sub-loan or
 * participant rows, either through the small Add helper or through the business services. It then
 * calls the service under test and checks the rows it returns or the rows it posts. Unique names
 * from TestEnvironment keep each test's rows apart from other data, so lookups are filtered by
 * those names or ids. Some tests hand-build the rows a workflow would leave, rather than driving
 * every approval step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>Cash, chargeback and participant jobs.</summary>
    public class CashParticipantTests
    {
        /// <summary>
        /// User id stamped as CreatedBy on every row and model built here, and also passed as the
        /// user whose lookups are requested.
        /// </summary>
        private const int User = 1;

        /// <summary>
        /// Each call opens a new context, so rows saved by one helper are read back fresh by the
        /// next, not from a cached context.
        /// </summary>
        private static JALRINEXEntities Db()
        {
            return new JALRINEXEntities();
        }

        /// <summary>
        /// Inserts one entity of any mapped type and returns the same instance. Callers read row.Id
        /// right afterwards, which works only because SaveChanges has run before the return.
        /// </summary>
        private static T Add<T>(T row) where T : class
        {
            // The context is disposed after the single save, so the returned row is detached and
            // later changes to it are not tracked.
            using (var db = Db())
            {
                db.Set<T>().Add(row);
                db.SaveChanges();
            }
            return row;
        }

        /// <summary>An approved client (TestEnvironment.NewClient); ClientNo = its last 8 characters.</summary>
        private static int CreateClient(string name)
        {
            // ClientNo is the name's last eight characters in upper case; the cash test checks
            // that same expression against ClientNo. The name must be at least eight characters
            // long, or Substring throws.
            return TestEnvironment.NewClient(name, name.Substring(name.Length - 8).ToUpper(), true);
        }

        /// <summary>A customer through ICustomerDetail.Save, linked to the client through ICustomerClientRelationship.</summary>
        internal static int CreateCustomer(int clientId)
        {
            // A new Random per call gives a varied phone number for each customer, e.g.
            // 214-457-3081, so repeated customers do not share one.
            var random = new Random();
            var model = new CustomerDetailModel
            {
                CustomerName = TestEnvironment.Unique("Cust "), Address1 = "1 Main Street", City = "Dallas", State = "TX", Zip = "75001",
                Phone = "214-" + random.Next(100, 999) + "-" + random.Next(1000, 9999), CreatedBy = User, IsActive = true
            };
            // The nested credit-insurance model needs its own creator as well as the customer's.
            model.CreditInsurance.CreatedBy = User;
            ResponseModel customer = TestEnvironment.Get<ICustomerDetail>().Save(model);
            // Status 1 is what every save in this class treats as success; a failed save stops the
            // test here rather than later.
            Assert.Equal(1, customer.Status);
            // The relationship model takes the customer id as a string, hence ToString on the
            // saved id.
            ResponseModel link = TestEnvironment.Get<ICustomerClientRelationship>().SaveCustClientRelationship(
                new CustomerClientRelationshipModel { ClientId = clientId, CustomerId = customer.Id.ToString(), CreatedBy = User, IsActive = true });
            Assert.Equal(1, link.Status);
            // The id comes from the save response and is used as the CustomerId on invoices and
            // cash rows.
            return customer.Id;
        }

        /// <summary>An approved assignment of the client (rows, as the assignment jobs leave them).</summary>
        private static Assignment CreateApprovedAssignment(int clientId)
        {
            // The row is written directly in the approved workflow state, dated 20 days ago and
            // approved 19 days ago, so invoices of it count as belonging to an approved assignment
            // without running the approval jobs.
            return Add(new Assignment
            {
                ClientId = clientId, WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.AssignmentApproved, AssignmentNumber = TestEnvironment.Unique("A"),
                AssignmentDate = DateTimeOffset.Now.AddDays(-20), ApprovedDate = DateTimeOffset.Now.AddDays(-19), IsActive = true, TotalAmount = 0m,
                CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });
        }

        /// <summary>
        /// The optional change callback edits the invoice before it is inserted, so overrides such
        /// as IsPaid or PaidAmount are part of the single insert.
        /// </summary>
        private static Invoice CreateInvoice(Assignment assignment, int customerId, decimal amount, Action<Invoice> change = null)
        {
            // Defaults: dated 25 days ago, due in 5 days, eligible and active, with GrossAmount
            // equal to InvoiceAmount.
            var invoice = new Invoice
            {
                CustomerId = customerId, AssignmentId = assignment.Id, InvoiceNo = TestEnvironment.Unique("INV"), PONumber = TestEnvironment.Unique("PO"),
                InvoiceDate = DateTimeOffset.Now.AddDays(-25), InvoiceDueDate = DateTimeOffset.Now.AddDays(5), InvoiceAmount = amount, GrossAmount = amount,
                IsEligible = true, IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            };
            if (change != null)
            {
                change(invoice);
            }
            return Add(invoice);
        }

        /// <summary>
        /// subLoanSetupId defaults to 0 for maintenances not tied to a sub-loan. CreatedOn is set
        /// to the transaction date, so back-dated maintenances look created on that date.
        /// </summary>
        private static ClientMaintenance CreateMaintenance(int clientId, GlobalEnums.ClientMaintenanceType type, DateTimeOffset date, int subLoanSetupId = 0)
        {
            return Add(new ClientMaintenance
            {
                ClientId = clientId, MaintenanceTypeId = (int)type, SubLoanSetupId = subLoanSetupId, TransactionDate = date,
                TransactionNo = TestEnvironment.Unique("T"), IsActive = true, CreatedBy = User, CreatedOn = date
            });
        }

        /// <summary>A charge-back of the invoice dated chargeBackDate (maintenance, ClientChargeBack, invoice flags).</summary>
        private static void ChargeBack(int clientId, Invoice invoice, GlobalEnums.ClientMaintenanceType type, DateTimeOffset chargeBackDate)
        {
            // Three separate saves follow: the maintenance, then a charge-back that needs the
            // maintenance id, then the invoice update that needs the charge-back id. The order
            // cannot change.
            ClientMaintenance maintenance = CreateMaintenance(clientId, type, chargeBackDate);
            // The charge-back is created already in its final workflow phase, so report queries
            // see it as complete.
            ClientChargeBack chargeBack = Add(new ClientChargeBack
            {
                MaintenanceId = maintenance.Id, CustomerId = invoice.CustomerId, Notes = "short shipped", IsActive = true,
                WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.ClientChargeBackFinalPhase, CreatedBy = User, CreatedOn = chargeBackDate
            });
            using (var db = Db())
            {
                // The invoice passed in is detached, so it is loaded again by id in this context
                // before its flags are changed.
                Invoice row = db.Set<Invoice>().Single(x => x.Id == invoice.Id);
                row.IsChargeBack = true;
                row.ChargeBackId = chargeBack.Id;
                // ChargeBackDate is what the charge-back reports filter on. The monthly test
                // relies on it to put two charge-backs in last month and one in this month.
                row.ChargeBackDate = chargeBackDate;
                db.SaveChanges();
            }
        }

        /// <summary>A participant with one e-mail contact, through IParticipantSetup.Save.</summary>
        private static int CreateParticipant(string name, string email)
        {
            // Saved through the setup service, not Add, so the contact list is stored the way the
            // service stores it. Exactly one contact is given, and it is flagged for e-mail.
            ResponseModel saved = TestEnvironment.Get<IParticipantSetup>().Save(new ParticipantSetupModel
            {
                CreatedBy = User,
                Participant = new ParticipantModel { ParticipantName = name, ParticipantDBA = name + " DBA", Address = "9 Bank St", City = "Houston", State = "TX", Zip = "77002" },
                participantContactList = new List<ParticipantContactModel>
                {
                    new ParticipantContactModel { ContactName = "Lee Contact", ContactTitle = "VP", ContactPhone = "713-555-0199", ContactEmail = email, IsEmail = true }
                }
            });
            Assert.Equal(1, saved.Status);
            // The participant id comes from the response and keys every later participant query.
            return saved.Id;
        }

        /// <summary>An approved participation sub-loan of the participant at the client (the row sub-loan setup and its approval leave).</summary>
        private static SubLoanSetup CreateParticipationSubLoan(int clientId, int participantId)
        {
            // Written directly as an approved participation sub-loan with loan type Receivable.
            // The rate of 36 over 360 interest days gives 0.10% a day, the basis of the worked
            // interest figures in the tests below.
            return Add(new SubLoanSetup
            {
                ClientId = clientId, SubLoanType = (int)GlobalEnums.SubLoanType.Participation, ParticipantId = participantId,
                ParticipantLoanTypeId = (int)GlobalEnums.SubLoanType.Receivable, ParticipantLoanNo = TestEnvironment.Unique("PL"),
                SubLoanNo = TestEnvironment.Unique("SL"), InterestRate = 36m, InterestCalcDays = 360, IsActive = true,
                WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.SubLoanApproved, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });
        }

        /// <summary>
        /// Builds a maintenance dated now for the participant, client and sub-loan. It then lets
        /// fill set the type and its sub-model, saves through the service and asserts success.
        /// </summary>
        private static int SaveParticipantMaintenance(int participantId, int clientId, int subLoanId, Action<ParticipantMaintenanceModel> fill)
        {
            var model = new ParticipantMaintenanceModel
            {
                ParticipantId = participantId, ClientId = clientId, SubLoanSetupId = subLoanId, TransactionDate = DateTimeOffset.Now, CreatedBy = User
            };
            // fill runs after the defaults, so it may also override them.
            fill(model);
            ResponseModel saved = TestEnvironment.Get<IParticipantMaintenance>().Save(model);
            Assert.Equal(1, saved.Status);
            // Returns the saved maintenance id, although the callers here ignore it.
            return saved.Id;
        }

        [Fact]
        public void ClientCashListsTheClientsCustomersAndOnlyTheOpenInvoicesOfApprovedAssignments()
        {
            string name = TestEnvironment.Unique("CashClient");
            int clientId = CreateClient(name);
            int customerId = CreateCustomer(clientId);
            Assignment assignment = CreateApprovedAssignment(clientId);
            // Only this unpaid invoice is expected back for cash application.
            Invoice open = CreateInvoice(assignment, customerId, 1000m);
            // A fully paid invoice of the same approved assignment; the test expects it to be left
            // out of the cash-application list.
            CreateInvoice(assignment, customerId, 700m, x => { x.IsPaid = true; x.PaidAmount = 700m; });

            ClientMaintenanceClientLookupModel customers = TestEnvironment.Get<IClientCash>().GetCustomerbyClient(clientId);
            Assert.Contains(customers.LookupList, x => x.value == customerId.ToString());
            // Same derivation as CreateClient uses, e.g. a name ending in "ab12cd34" gives
            // "AB12CD34".
            Assert.Equal(name.Substring(name.Length - 8).ToUpper(), customers.ClientNo);

            List<ClientCashInvoiceModel> invoices = TestEnvironment.Get<IClientCash>().GetInvoiceforCashApplication(clientId, customerId).ToList();
            // Assert.Single both checks the count, which excludes the paid invoice, and returns
            // the one row.
            ClientCashInvoiceModel only = Assert.Single(invoices);
            Assert.Equal(open.InvoiceNo, only.InvoiceNo);
            Assert.Equal(1000m, only.InvoiceAmount);
            Assert.Equal("Eligible", only.Status);
            // An invoice-number filter that matches nothing is expected to return an empty list,
            // not all the invoices.
            Assert.Empty(TestEnvironment.Get<IClientCash>().GetInvoiceforCashApplication(clientId, customerId, "NO-SUCH-INVOICE"));

            ClientCashLookupModel lookup = TestEnvironment.Get<IClientCash>().GetClientCashLookup();
            // Expects one received-from entry per member of the ReceivedFrom enum.
            Assert.Equal(Enum.GetValues(typeof(GlobalEnums.ReceivedFrom)).Length, lookup.ReceivedFromList.Count());
        }

        [Fact]
        public void OnAccountCashApprovesNonFactoredCashOnceAndDeletesUnappliedCash()
        {
            int clientId = CreateClient(TestEnvironment.Unique("OnAccClient"));
            int customerId = CreateCustomer(clientId);
            // A master receivable sub-loan with no participant, to which the on-account
            // maintenance is tied.
            SubLoanSetup receivable = Add(new SubLoanSetup { ClientId = clientId, SubLoanType = (int)GlobalEnums.SubLoanType.Receivable, ParticipantId = 0, IsMasterLoan = true, IsActive = true, CreatedBy = User });
            // Dated three days ago; DaysOnAccount is later expected to be 3 because of this date.
            ClientMaintenance maintenance = CreateMaintenance(clientId, GlobalEnums.ClientMaintenanceType.OnAccountCash, DateTimeOffset.Now.AddDays(-3), receivable.Id);
            // The receipt whose unapplied 300 went on account.
            ClientCash receipt = Add(new ClientCash
            {
                MaintenanceId = maintenance.Id, CustomerId = customerId, CheckNo = "CHK-UA", CheckAmount = 300m, UnAppliedCash = 300m, IsOnAccountApplied = true,
                IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });
            // A non-factored entry of 500 with no unapplied cash; it is expected in the approval
            // list, not in the unapplied-cash list.
            ClientOnAccountCash nonFactored = Add(new ClientOnAccountCash
            {
                MaintenanceId = maintenance.Id, CustomerId = customerId, CheckNo = "CHK-NF", CheckAmount = 500m, NonFactoredCash = 500m, UnAppliedCash = 0m,
                InvoiceNo = "NF-1", IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });
            // An unapplied entry of 300 pointing back at the receipt through CashId, so the
            // unapplied list has a single row for the client.
            ClientOnAccountCash unapplied = Add(new ClientOnAccountCash
            {
                MaintenanceId = maintenance.Id, CustomerId = customerId, CashId = receipt.Id, CheckNo = "CHK-UA", CheckAmount = 300m, UnAppliedCash = 300m,
                IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });

            ClientOnAccountCashApproveLiteModel pending = TestEnvironment.Get<IClientOnAccountCash>().GetOnAccountCashApprovalList();
            Assert.Contains(pending.GetNonFactorCashApproval, x => x.Id == nonFactored.Id && x.NonFactoredAmount == 500m);
            // The unapplied report filtered by client is expected to hold only the 300 entry, not
            // the non-factored 500.
            OnAccountCashApprovalModel open = Assert.Single(TestEnvironment.Get<IClientOnAccountCash>().GetFilteredUnappliedCashList(new UnappliedCashReportModel { ClientId = clientId }));
            Assert.Equal(unapplied.Id, open.Id);
            Assert.Equal(300m, open.OnAccountCash);
            Assert.Equal(3, open.DaysOnAccount);

            // The same approval model is sent twice. The first call approves (status 1) and the
            // second returns 0, so a row already approved is not approved again.
            var approval = new ApprovalModel { Ids = new[] { nonFactored.Id }, CreatedBy = User };
            Assert.Equal(1, TestEnvironment.Get<IClientOnAccountCash>().ApproveNonFactoredCash(approval).Status);
            Assert.Equal(0, TestEnvironment.Get<IClientOnAccountCash>().ApproveNonFactoredCash(approval).Status);

            // Filtering by both client and customer still finds the one unapplied row, which
            // becomes the report data of the unapplied-cash report.
            ReportExportModel export = TestEnvironment.Get<IClientOnAccountCash>().ExportUnappliedCash(new UnappliedCashReportModel { ClientId = clientId, CustomerId = customerId });
            Assert.Equal("rptUnappliedCash.rdlc", export.ReportName);
            Assert.Single((IEnumerable<OnAccountCashApprovalModel>)export.ReportData);

            // Deleting the on-account row hands the unapplied cash back to its receipt.
            TestEnvironment.Get<IClientOnAccountCash>().DeleteNonFactoredCash(new ApprovalModel { Ids = new[] { unapplied.Id }, CreatedBy = User });
            // After the delete, the test expects the on-account listing to hold one row with Id 0
            // whose CashId is the receipt. The unapplied cash is then shown from the receipt, not
            // from an on-account row.
            OnAccountCashApprovalModel back = Assert.Single(TestEnvironment.Get<IClientOnAccountCash>().GetOnAccountCashList(new OnAccountCashLiteModel { ClientId = clientId }));
            Assert.Equal(0, back.Id);
            Assert.Equal(receipt.Id, back.CashId);
        }

        /// <summary>
        /// A check of 1,250 pays an invoice of 1,150 and leaves 100 unapplied; the 100 goes on account as non-factored
        /// cash and is approved: the client has collected 1,250, once, and the 100 no longer reduces collateral.
        /// </summary>
        [Fact]
        public void ApprovedNonFactoredCashIsCollectedOnceWithItsReceipt()
        {
            string name = TestEnvironment.Unique("NfClient");
            int clientId = CreateClient(name);
            int customerId = CreateCustomer(clientId);
            // The invoice is 1,150; with the 1,250 check below, that leaves the 100 unapplied.
            Invoice invoice = CreateInvoice(CreateApprovedAssignment(clientId), customerId, 1150m);
            // The same single data-URI document is attached to both maintenances below.
            var documents = new List<DocumentGridModel> { new DocumentGridModel { FileName = "check.pdf", FileData = "data:application/pdf;base64,JVBERg==" } };
            // Both maintenances are run against the client's master loan.
            int masterLoan = TestEnvironment.MasterLoanId(clientId);
            // First maintenance, cash application: the 1,250 check pays the 1,150 invoice in full
            // and records the 100 remainder as unapplied.
            AssignmentFundingTests.Maintain(clientId, masterLoan, GlobalEnums.ClientMaintenanceType.CashApplication, User, m => m.ClientCash = new ClientCashModel
            {
                ClientId = clientId, CustomerId = customerId, CheckNo = "CHK-1250", CheckAmount = 1250m, UnAppliedCash = 100m, ReceivedFrom = 2, DocumentList = documents,
                InvoiceList = new List<ClientCashInvoiceModel> { new ClientCashInvoiceModel { Id = invoice.Id, InvoiceAmount = 1150m, PaidAmount = 1150m } }
            });
            int receiptId;
            using (var db = Db())
            {
                // The receipt id is read back by check number and customer, so the on-account step
                // can point its CashId at it.
                receiptId = db.Set<ClientCash>().Single(x => x.CheckNo == "CHK-1250" && x.CustomerId == customerId).Id;
            }
            // Second maintenance, on-account cash: the 100 goes on account as non-factored cash,
            // tied to the receipt, with no invoices.
            AssignmentFundingTests.Maintain(clientId, masterLoan, GlobalEnums.ClientMaintenanceType.OnAccountCash, User, m => m.ClientCash = new ClientCashModel
            {
                ClientId = clientId, CustomerId = customerId, CashId = receiptId, CheckNo = "CHK-1250", CheckAmount = 100m, NonFactoredCash = 100m, InvoiceNo = "NF-9",
                DocumentList = documents, InvoiceList = new List<ClientCashInvoiceModel>()
            });
            // The pending list spans all clients; the unique client name picks out this test's
            // single row.
            int onAccountId = TestEnvironment.Get<IClientOnAccountCash>().GetOnAccountCashApprovalList().GetNonFactorCashApproval.Single(x => x.ClientName == name).Id;

            Assert.Equal(1, TestEnvironment.Get<IClientOnAccountCash>().ApproveNonFactoredCash(new ApprovalModel { Ids = new[] { onAccountId }, CreatedBy = User }).Status);
            using (var db = Db())
            {
                List<Transaction> posted = db.Set<Transaction>().Where(x => x.ClientId == clientId).ToList();
                // Expected posting totals for the client: collected 1,250 in all, the full check
                // counted once, not 1,250 plus 100.
                Assert.Equal(1250m, posted.Sum(x => x.CollectedAmount ?? 0));
                // Collateral falls by only the 1,150 invoice; the approved 100 adds no reduction,
                // so the sum is -1,150 rather than -1,250.
                Assert.Equal(-1150m, posted.Sum(x => x.CollateralAmount ?? 0));
            }
        }

        [Fact]
        public void CashTransactionSummaryShowsEachCheckWithTheInvoicesItPaid()
        {
            string name = TestEnvironment.Unique("CashTxClient");
            int clientId = CreateClient(name);
            int customerId = CreateCustomer(clientId);
            Assignment assignment = CreateApprovedAssignment(clientId);
            // The maintenance is dated two days ago. The search window below starts seven days
            // back and later one day back, which puts it first inside and then outside the range.
            ClientMaintenance maintenance = CreateMaintenance(clientId, GlobalEnums.ClientMaintenanceType.CashApplication, DateTimeOffset.Now.AddDays(-2));
            // One check of 1,450 that pays both invoices below: 980 + 470 = 1,450.
            ClientCash cash = Add(new ClientCash
            {
                MaintenanceId = maintenance.Id, CustomerId = customerId, CheckNo = TestEnvironment.Unique("CK"), CheckAmount = 1450m, Discount = 0m,
                Notes = "two invoices", IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
            });
            // PaymentType 1 with PaymentTypeId set to the cash id ties this invoice to the check.
            // Paid 980 on 1,000 leaves the 20 later expected as Discounts.
            Invoice first = CreateInvoice(assignment, customerId, 1000m, x => { x.IsPaid = true; x.PaidAmount = 980m; x.PaymentType = 1; x.PaymentTypeId = cash.Id; });
            CreateInvoice(assignment, customerId, 470m, x => { x.IsPaid = true; x.PaidAmount = 470m; x.PaymentType = 1; x.PaymentTypeId = cash.Id; });

            var search = new CashTransactionSearchModel { ClientId = clientId, CustomerId = customerId.ToString(), StartDate = DateTimeOffset.Now.AddDays(-7), EndDate = DateTimeOffset.Now };
            ResultModel result = TestEnvironment.Get<ICashTransactionDetail>().getCashTransactionSummary(search);
            List<CashTransactionListModel> rows = result.Datas["CashTransactionSummary"].Cast<CashTransactionListModel>().ToList();
            // Three rows: one for the check and one for each invoice it paid.
            Assert.Equal(3, rows.Count);
            CashTransactionListModel check = rows[0];
            // The check row sorts first (Sort 1) and carries the full 1,450 as both check and
            // collected amount; invoice rows have Sort 2.
            Assert.Equal(1, check.Sort);
            Assert.Equal(cash.CheckNo, check.CheckNo);
            Assert.Equal(1450m, check.CheckAmount);
            Assert.Equal(1450m, check.CollectedAmount);
            Assert.Equal(name, check.ClientName);
            CashTransactionListModel line = rows.Single(x => x.InvoiceNo == first.InvoiceNo);
            Assert.Equal(2, line.Sort);
            Assert.Equal(980m, line.CollectedAmount);
            // Discount is the invoice amount less the paid amount: 1,000 - 980 = 20.
            Assert.Equal(20m, line.Discounts);
            Assert.Equal(cash.Id, line.ClientCashId);

            var clients = (IEnumerable<BaseLookup>)TestEnvironment.Get<ICashTransactionDetail>().getCashTransactionDetailLookUps().Lookups["ClientNameList"];
            Assert.Contains(clients, x => x.value == clientId.ToString());

            // Filtering the export by the first invoice number is expected to leave two rows, the
            // check and that one invoice.
            search.InvoiceNo = first.InvoiceNo;
            ReportExportModel export = TestEnvironment.Get<ICashTransactionDetail>().ExportCashTransactionReport(search);
            Assert.Equal("rptCashTransaction.rdlc", export.ReportName);
            Assert.Equal(2, ((List<CashTransactionListModel>)export.ReportData).Count);

            // The invoice number is the literal text "null" and the window now starts one day ago.
            // The two-day-old maintenance falls outside it, so the summary is expected to be
            // empty.
            search.InvoiceNo = "null";
            search.StartDate = DateTimeOffset.Now.AddDays(-1);
            Assert.Empty(TestEnvironment.Get<ICashTransactionDetail>().getCashTransactionSummary(search).Datas["CashTransactionSummary"]);
        }

        [Fact]
        public void ChargeBackReportFiltersByClientDateAndTypeAndExportsTheClientName()
        {
            string name = TestEnvironment.Unique("CBClient");
            int clientId = CreateClient(name);
            int customerId = CreateCustomer(clientId);
            Assignment assignment = CreateApprovedAssignment(clientId);
            Invoice invoice = CreateInvoice(assignment, customerId, 800m);
            // One dilutive charge-back dated now, inside the one-day search window below.
            ChargeBack(clientId, invoice, GlobalEnums.ClientMaintenanceType.ChargeBackDilutive, DateTimeOffset.Now);

            var search = new ChargeBackSearchModel { ClientId = clientId, StartDate = DateTimeOffset.Now.AddDays(-1), EndDate = DateTimeOffset.Now };
            // The client and date filter are expected to give exactly this charge-back, typed
            // "Dilutive" and with a notes link text, since notes were stored.
            ChargeBackListModel row = Assert.Single(TestEnvironment.Get<IChargeBack>().GetChargeBackFilteredList(search));
            Assert.Equal(invoice.InvoiceNo, row.InvoiceNo);
            Assert.Equal("Dilutive", row.Type);
            Assert.Equal("View Notes", row.NotesString);

            ReportExportModel export = TestEnvironment.Get<IChargeBack>().ExportChargeBackReport(search);
            // The export passes the client's name as the clientName report parameter.
            Assert.Equal(name, export.ReportParametersCollection.Single(x => x.ParamaterName == "clientName").Value);

            // Filtering by the other charge-back type is expected to remove the only row.
            search.Type = (int)GlobalEnums.ChargeBackType.NonDilutive;
            Assert.Empty(TestEnvironment.Get<IChargeBack>().GetChargeBackFilteredList(search));
        }

        [Fact]
        public void MonthlyChargeBackReportCoversLastMonthWithCustomerTotals()
        {
            int clientId = CreateClient(TestEnvironment.Unique("CBMClient"));
            int customerId = CreateCustomer(clientId);
            Assignment assignment = CreateApprovedAssignment(clientId);
            // The 1st of this month at noon, moved back one month, plus nine days: the 10th of
            // last month. Noon keeps the date clear of day boundaries when offsets differ.
            DateTimeOffset lastMonth = new DateTimeOffset(DateTime.Today.Year, DateTime.Today.Month, 1, 12, 0, 0, DateTimeOffset.Now.Offset).AddMonths(-1).AddDays(9);
            Invoice first = CreateInvoice(assignment, customerId, 250m);
            Invoice second = CreateInvoice(assignment, customerId, 150m);
            Invoice thisMonth = CreateInvoice(assignment, customerId, 999m);
            // Two charge-backs last month, on the 10th and 11th, of 250 and 150, and one of 999
            // this month. Only the first two are expected in the monthly report.
            ChargeBack(clientId, first, GlobalEnums.ClientMaintenanceType.ChargeBackDilutive, lastMonth);
            ChargeBack(clientId, second, GlobalEnums.ClientMaintenanceType.ChargeBackNonDilutive, lastMonth.AddDays(1));
            ChargeBack(clientId, thisMonth, GlobalEnums.ClientMaintenanceType.ChargeBackDilutive, DateTimeOffset.Now);

            // An empty model is passed, and the report is expected to cover last month for all
            // clients. Rows are then narrowed to this customer.
            ReportExportModel export = TestEnvironment.Get<IChargeBackReport>().ExportChargeBackReport(new ChargeBackReportModel());
            Assert.Equal("ChargeBack.rdlc", export.ReportName);
            List<ChargeBackReportModel> rows = ((List<ChargeBackReportModel>)export.ReportData).Where(x => x.CustomerId == customerId).ToList();
            Assert.Equal(new[] { first.InvoiceNo, second.InvoiceNo }, rows.Select(x => x.InvoiceNo));
            // Each row carries the customer's total for the month: 250 + 150 = 400, repeated on
            // both rows.
            Assert.All(rows, x => Assert.Equal(400m, x.TotalCBAmount));
            Assert.Equal(new[] { "Dilutive", "Non-Dilutive" }, rows.Select(x => x.DilutiveType));
            // The report's from-date is the 1st of last month as MM/01/yyyy, e.g. 03/01/2024 when
            // last month is March.
            Assert.Equal(lastMonth.ToString("MM") + "/01/" + lastMonth.ToString("yyyy"), rows[0].CB_FromDate);

            // From and to are both today, so only this month's 999 charge-back is expected in the
            // customer totals and the invoice list.
            var filters = new ChargeBackReportFiltersModel { ClientId = clientId, CB_FromDate = DateTimeOffset.Now.Date, CB_ToDate = DateTimeOffset.Now.Date };
            ChargeBackReportModelGrid1 total = Assert.Single(TestEnvironment.Get<IChargeBackReport>().GetChargeBackFilteredCustomerList(filters));
            Assert.Equal(999m, total.TotalAmount);
            Assert.Equal(thisMonth.InvoiceNo, Assert.Single(TestEnvironment.Get<IChargeBackReport>().GetChargeBackFilteredInvoiceList(filters)).InvoiceNo);
            Assert.Contains(TestEnvironment.Get<IChargeBackReport>().GetChargeBackCustomerNameLookUp(clientId), x => x.value == customerId.ToString());
        }

        [Fact]
        public void ParticipantSetupSavesContactsListsSubLoansAndRefusesADuplicateName()
        {
            string name = TestEnvironment.Unique("Participant ");
            // The DBA saved is the name plus " DBA", which the next line reads back by id.
            int participantId = CreateParticipant(name, "lee@participant.example");
            Assert.Equal(name + " DBA", TestEnvironment.Get<IParticipantSetup>().GetParticipantById(participantId).ParticipantDBA);
            Assert.Equal("lee@participant.example", Assert.Single(TestEnvironment.Get<IParticipantSetup>().GetParticipantContactList(participantId)).ContactEmail);

            // The same name with a leading space and in upper case is expected to be refused
            // (status 0). The name check therefore ignores surrounding spaces and letter case.
            ResponseModel duplicate = TestEnvironment.Get<IParticipantSetup>().Save(new ParticipantSetupModel
            {
                CreatedBy = User, Participant = new ParticipantModel { ParticipantName = " " + name.ToUpper() }, participantContactList = new List<ParticipantContactModel>()
            });
            Assert.Equal(0, duplicate.Status);

            string clientName = TestEnvironment.Unique("PartClient");
            int clientId = CreateClient(clientName);
            // Linking the participant to a new client through a participation sub-loan makes that
            // client appear under the participant.
            SubLoanSetup subLoan = CreateParticipationSubLoan(clientId, participantId);
            ParticipantListModel client = Assert.Single(TestEnvironment.Get<IParticipantSetup>().GetClientforParticipant(participantId));
            Assert.Equal(clientName, client.ClientName);
            // LoanType shows the sub-loan's ParticipantLoanTypeId, which is Receivable.
            Assert.Equal("Receivable", client.LoanType);

            ParticipantListModel listed = TestEnvironment.Get<IParticipantSetup>().GetParticipantSubLoan().Single(x => x.SubLoanSetupId == subLoan.Id);
            Assert.Equal(name, listed.ParticipantName);
            Assert.Equal(subLoan.ParticipantLoanNo, listed.ParticipantLoanNo);
            // The Receivable filter with the SubLoan client type is expected to include the
            // sub-loan; the Inventory filter with All below must exclude it.
            Assert.Contains(TestEnvironment.Get<IParticipantSetup>().GetFilteredParticipantSubLoan((int)GlobalEnums.SubLoanType.Receivable, (int)GlobalEnums.MasterClientType.SubLoan), x => x.SubLoanSetupId == subLoan.Id);
            Assert.DoesNotContain(TestEnvironment.Get<IParticipantSetup>().GetFilteredParticipantSubLoan((int)GlobalEnums.SubLoanType.Inventory, (int)GlobalEnums.MasterClientType.All), x => x.SubLoanSetupId == subLoan.Id);

            // Exported in the Excel format; the report data is expected to include the new
            // participant.
            ReportExportModel export = TestEnvironment.Get<IParticipantSetup>().ExportParticipantListReport("Excel");
            Assert.Equal("rptParticipantList.rdlc", export.ReportName);
            Assert.Contains((IEnumerable<ParticipantListModel>)export.ReportData, x => x.Id == participantId);
        }

        [Fact]
        public void ParticipantMaintenancePostsCashAndAdjustmentsAndRefreshesTheStatus()
        {
            int participantId = CreateParticipant(TestEnvironment.Unique("PM Participant "), "pm@participant.example");
            int clientId = CreateClient(TestEnvironment.Unique("PMClient"));
            SubLoanSetup subLoan = CreateParticipationSubLoan(clientId, participantId);

            // Participant number lookup for this client, participant and sub-loan returns the
            // sub-loan's ParticipantLoanNo.
            Assert.Equal(subLoan.ParticipantLoanNo, TestEnvironment.Get<IParticipantMaintenance>().GetParticipantNo_SubLoanName(clientId, participantId, subLoan.Id).ParticipantNo);
            Assert.Equal(clientId, Assert.Single(TestEnvironment.Get<IParticipantMaintenance>().GetClientListforParticipant(participantId)).value);
            Assert.Equal(subLoan.SubLoanNo, Assert.Single(TestEnvironment.Get<IParticipantMaintenance>().GetParticipantSubLoanforClient(participantId, clientId).LookupList).subloan);
            Assert.Contains(TestEnvironment.Get<IParticipantMaintenance>().GetLookup(User).ParticipantList, x => x.value == participantId.ToString());
            // A user granted the four participant maintenance screens (menu 35) is offered the type of each.
            int staff = TestEnvironment.NewUser().Id;
            TestEnvironment.Get<IScreenAccess>().SetScreenAccess(new List<long> { 244, 245, 246, 247 }, staff);
            // With the four screens granted, the new user's lookup offers four maintenance types.
            Assert.Equal(4, TestEnvironment.Get<IParticipantMaintenance>().GetLookup(staff).ActionList.Count());

            // A loan adjustment of 1,000 posts first, as a fee, and the 400 cash application below
            // is taken from it.
            SaveParticipantMaintenance(participantId, clientId, subLoan.Id, m =>
            {
                m.ParticipantMaintenanceTypeId = (int)GlobalEnums.Participant_MaintenanceTypes.LoanAdjustment;
                m.ParticipantLoanAdjustment = new ParticipantLoanAdjustmentModel { AdjustmentTypeId = 1, FeeTypeId = 1, LoanAdjustmentAmount = 1000m, Notes = "opening" };
            });
            SaveParticipantMaintenance(participantId, clientId, subLoan.Id, m =>
            {
                m.ParticipantMaintenanceTypeId = (int)GlobalEnums.Participant_MaintenanceTypes.CashApplication;
                // A supporting document is required (ParticipantCashModel.SupportingDocuments).
                m.ParticipantCash = new ParticipantCashModel
                {
                    PaymentTypeId = 3, CheckNo = "PC-1", PaymentAmount = 400m,
                    DocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "remit.txt", FileData = "data:text/plain;base64,QUJD" } }
                };
            });

            using (var db = Db())
            {
                List<Transaction> posted = db.Set<Transaction>().Where(x => x.ParticipantId == participantId).ToList();
                // The adjustment is expected as a ParticipantLoanAdjustment transaction whose Fees
                // hold the 1,000.
                Assert.Equal(1000m, posted.Single(x => x.TypeId == (int)GlobalEnums.TransactionType.ParticipantLoanAdjustment).Fees);
                Transaction cash = posted.Single(x => x.TypeId == (int)GlobalEnums.TransactionType.ParticipantCashApplication);
                Assert.Equal(400m, cash.CollectedAmount);
                // The document is matched to the cash transaction through DocumentTypeValue equal
                // to the transaction's TypeValue.
                Document document = db.Set<Document>().Single(x => x.DocumentTypeId == (int)GlobalEnums.DocumentType.ParticipantCashDocument && x.DocumentTypeValue == cash.TypeValue);
                Assert.Equal("ABC", System.Text.Encoding.ASCII.GetString(document.FileData));
                ParticipantEstimatedFee fee = db.Set<ParticipantEstimatedFee>().Single(x => x.ParticipantId == participantId);
                // Funds employed are adjustments less collections: 1,000 - 400 = 600.
                Assert.Equal(600m, fee.FundsEmployed);
                Assert.Equal(400m, fee.Collections);
                Assert.Equal(1000m, fee.Adjustments);
                // 600 at 36% a year over 360 days, for today only: 0.60.
                Assert.Equal(0.60m, fee.InterestAmount);
            }

            ParticipantStatusSetupModel status = TestEnvironment.Get<IParticipantSetup>().GetParticipantStatusforClient(participantId, clientId);
            // The status view shows the same 600 on the receivable side. The combined net
            // outstanding adds one day of interest: 600 + 0.60 = 600.60. No inventory section is
            // present.
            Assert.Equal(600m, status.ParticipantStatusAR.FundsEmployed);
            Assert.Equal(600.60m, status.ParticipantStatusCombined.NetOutstanding);
            Assert.Null(status.ParticipantStatusInventory);
        }

        [Fact]
        public void EstimatedFeeAccruesDailyFromTheFirstOfTheMonthOnTheBalanceCarriedIn()
        {
            int participantId = CreateParticipant(TestEnvironment.Unique("Fee Participant "), "fee@participant.example");
            int clientId = CreateClient(TestEnvironment.Unique("FeeClient"));
            SubLoanSetup subLoan = CreateParticipationSubLoan(clientId, participantId);
            DateTimeOffset firstOfMonth = new DateTimeOffset(DateTime.Today.Year, DateTime.Today.Month, 1, 12, 0, 0, DateTimeOffset.Now.Offset);
            // Two funding transactions for the participant: a 1,000 advance dated five days before
            // the 1st of the month, so carried in from last month, and 400 collected now.
            foreach (var posted in new[] { new { Date = firstOfMonth.AddDays(-5), Advance = 1000m, Collected = 0m }, new { Date = DateTimeOffset.Now, Advance = 0m, Collected = 400m } })
            {
                // Transactions are inserted directly and dated through DateApproved and CreatedOn,
                // with no maintenance, so only the fee job's handling of them is tested.
                Add(new Transaction
                {
                    TypeId = (int)GlobalEnums.TransactionType.ParticipantFunding, ClientId = clientId, ParticipantId = participantId, SubLoanSetupId = subLoan.Id,
                    ClientAdvances = posted.Advance, CollectedAmount = posted.Collected, IsActive = true, DateApproved = posted.Date, CreatedOn = posted.Date
                });
            }

            // Runs the estimated-fee recalculation directly through the repository, with no
            // maintenance save triggering it.
            TestEnvironment.Get<JALRINEX.Repository.IParticipantEstimatedFeeRepository>().UpdateParticipantEstimatedFee();

            // 1000 carried in at 36% over 360 days is 1.00 a day until yesterday, then 600 today is 0.60.
            decimal interest = 1.00m * (DateTime.Today.Day - 1) + 0.60m;
            using (var db = Db())
            {
                ParticipantEstimatedFee fee = db.Set<ParticipantEstimatedFee>().Single(x => x.ParticipantId == participantId);
                // The advance predates the month, so the test expects it as carried-in balance,
                // not as this month's advances. Collections are the 400.
                Assert.Equal(0m, fee.Advances);
                Assert.Equal(400m, fee.Collections);
                // 1,000 carried in less 400 collected today = 600.
                Assert.Equal(600m, fee.FundsEmployed);
                // On the 10th, for example, this is 1.00 × 9 + 0.60 = 9.60. On the 1st it is only
                // 0.60, as no carried-in days have passed.
                Assert.Equal(interest, fee.InterestAmount);
            }
            ParticipantStatusModel status = Assert.Single(TestEnvironment.Get<IParticipantSetup>().GetParticipantStatus(participantId).ParticipantStatus);
            Assert.Equal(interest, status.EstimatedFees);
            // Net outstanding is funds employed plus the accrued estimate, e.g. 600 + 9.60 =
            // 609.60 on the 10th.
            Assert.Equal(600m + interest, status.NetOutstanding);
        }

        [Fact]
        public void ParticipantFundingGoesThroughBothApprovalsMailsTheContactAndKeepsActiveFunds()
        {
            // A unique e-mail address, so MailsWith finds only the mail sent by this test.
            string email = TestEnvironment.Unique("fund") + "@participant.example";
            string participantName = TestEnvironment.Unique("Fund Participant ");
            int participantId = CreateParticipant(participantName, email);
            int clientId = CreateClient(TestEnvironment.Unique("FundClient"));
            SubLoanSetup subLoan = CreateParticipationSubLoan(clientId, participantId);
            SaveParticipantMaintenance(participantId, clientId, subLoan.Id, m =>
            {
                m.ParticipantMaintenanceTypeId = (int)GlobalEnums.Participant_MaintenanceTypes.Funding;
                m.ParticipantFunding = new ParticipantFundingModel { Type = 1, FeeType = "1", FundingAmount = 5000m, FeeAmount = 25m, IsEmail = true, IsActive = true };
            });

            ParticipantFundingApprovalModel pending = Assert.Single(TestEnvironment.Get<IParticipantFunding>().GetParticipantFundingforApprovalI().Where(x => x.ParticipantId == participantId));
            Assert.Equal(5000m, pending.FundingAmount);
            ResponseModel first = TestEnvironment.Get<IParticipantFunding>().ApproveParticipantFundingI(new ApprovalModel { Ids = new[] { pending.Id }, CreatedBy = User });
            Assert.Equal(1, first.Status);
            string mail = Assert.Single(TestEnvironment.MailsWith(email));
            Assert.Contains(participantName, mail);

            Assert.Single(TestEnvironment.Get<IParticipantFunding>().GetParticipantFundsforApprovalII().Where(x => x.Id == pending.Id));
            ResponseModel second = TestEnvironment.Get<IParticipantFunding>().FundingApprovalII(new[]
            {
                new ParticipantFundingApprovalIIModel { Id = pending.Id, AmountFunded = 4975m, FundDate = DateTimeOffset.Now, ReferenceNo = "WIRE-1", CreatedBy = User }
            });
            Assert.Equal(1, second.Status);
            ParticipantStatusModel status = Assert.Single(TestEnvironment.Get<IParticipantSetup>().GetParticipantStatus(participantId).ParticipantStatus);
            // Status counts the full 5,000 as funds employed, not the 4,975 wired.
            Assert.Equal(5000m, status.FundsEmployed);
            Assert.Equal(clientId, status.ClientId);

            FundingHistoryListModel history = Assert.Single(TestEnvironment.Get<IParticipantFunding>().GetParticipantFundingHistory(new FundingHistorySearchModel { ClientId = clientId }));
            // The history shows the amount funded in approval II and its reference number.
            Assert.Equal(4975m, history.AmountApproved);
            Assert.Equal("WIRE-1", history.ReferenceNumber);

            // IsActive true on the delete model marks the selected fund to be kept. The test
            // expects no message and the row still active afterwards.
            var keep = new ClientFundDeleteModel { IsActive = true, UserId = User, SelectedRecords = new List<ClientFundRecords> { new ClientFundRecords { Id = pending.Id } } };
            Assert.Null(TestEnvironment.Get<IParticipantFunding>().DeleteParticipantFund(keep).Message);
            using (var db = Db())
            {
                Assert.True(db.Set<ParticipantFunding>().Single(x => x.Id == pending.Id).IsActive);
            }
        }

        [Fact]
        public void ParticipantAdjustmentLookupsListActiveTypesAndTheFeeTypesOfOne()
        {
            string name = TestEnvironment.Unique("Adj ");
            // One active and one inactive adjustment type share the unique name prefix, so the
            // StartsWith filter can check that only the active type is listed.
            ParticipantAdjustmentType type = Add(new ParticipantAdjustmentType { ParticipantAdjustmentTypeName = name, IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now });
            Add(new ParticipantAdjustmentType { ParticipantAdjustmentTypeName = name + " old", IsActive = false, CreatedBy = User, CreatedOn = DateTimeOffset.Now });
            // Two active fee types and one inactive one under the new type.
            Add(new ParticipantFeeType { AdjustmentTypeId = type.Id, FeeTypeName = "Wire Fee", IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now });
            Add(new ParticipantFeeType { AdjustmentTypeId = type.Id, FeeTypeName = "Audit Fee", IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now });
            Add(new ParticipantFeeType { AdjustmentTypeId = type.Id, FeeTypeName = "Closed Fee", IsActive = false, CreatedBy = User, CreatedOn = DateTimeOffset.Now });

            List<BaseLookupInt> types = TestEnvironment.Get<IParticipantLoanAdjustment>().GetParticipantAdjustmentTypeLookup().Where(x => x.text.StartsWith(name)).ToList();
            Assert.Equal(type.Id, Assert.Single(types).value);
            // Only the active fees are expected, in alphabetical order: Audit before Wire, with
            // Closed left out.
            Assert.Equal(new[] { "Audit Fee", "Wire Fee" }, TestEnvironment.Get<IParticipantLoanAdjustment>().GetParticipantFeeTypeLookup(type.Id).Select(x => x.text));

            // The seeded types: the fee adjustment with its wire and other fees.
            BaseLookupInt fee = Assert.Single(TestEnvironment.Get<IParticipantLoanAdjustment>().GetParticipantAdjustmentTypeLookup(), x => x.text == "Fee Adjustment");
            Assert.Equal(new[] { "Other Fee", "Wire/ACH Fee" }, TestEnvironment.Get<IParticipantLoanAdjustment>().GetParticipantFeeTypeLookup(fee.value).Select(x => x.text));
        }

        [Fact]
        public void ParticipantInterestStatementTotalsTheMonthAndExportsTwoDataSets()
        {
            string participantName = TestEnvironment.Unique("Stmt Participant ");
            int participantId = CreateParticipant(participantName, "stmt@participant.example");
            int clientId = CreateClient(TestEnvironment.Unique("StmtClient"));
            SubLoanSetup subLoan = CreateParticipationSubLoan(clientId, participantId);
            // The sub-loan list for the participant at this client holds just this sub-loan, shown
            // by its SubLoanNo.
            Assert.Equal(subLoan.SubLoanNo, Assert.Single((IEnumerable<BaseLookup>)TestEnvironment.Get<IParticipantList>().GetSubLoanForParticipant(participantId, clientId).Lookups["SubLoanList"]).text);

            // Midnight on the 1st of this month, the month the statement below covers.
            DateTimeOffset month = new DateTimeOffset(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeOffset.Now.Offset);
            foreach (int day in new[] { 0, 1 })
            {
                // Rows for the 1st and 2nd, each with 1,000 advances and 1 of interest.
                // Collections are 0 then 100, with the loan balance reduced to match.
                Add(new ParticipantInterestStatementReport
                {
                    ParticipantId = participantId, ClientId = clientId, ParticipantLoanTypeId = 1, ParticipantLoanNo = subLoan.ParticipantLoanNo,
                    InterestDate = month.AddDays(day), Advances = 1000m, Collections = 100m * day, Adjustments = 0m, LoanBalance = 1000m - 100m * day, InterestAmount = 1m
                });
            }
            // A row from last month (77 advances, 5 interest), expected to be left out: the
            // advances total below is 2,000, not 2,077.
            Add(new ParticipantInterestStatementReport { ParticipantId = participantId, ClientId = clientId, ParticipantLoanNo = subLoan.ParticipantLoanNo, InterestDate = month.AddMonths(-1), Advances = 77m, InterestAmount = 5m });
            // The month summary supplies the header and footer figures, such as the 50 minimum
            // interest read back from the export.
            Add(new ParticipantInterestStatementSummary
            {
                ParticipantId = participantId, ClientId = clientId, ParticipantLoanNo = subLoan.ParticipantLoanNo, InterestDate = month, InterestRate = 36m,
                MinimumInterest = 50m, InterestFees = 2m, TotalMinimumInterest = 48m, TotalCollectedFundsRate = 3m
            });

            // The statement date is the 15th of this month, which selects this month's rows and
            // summary.
            var search = new ParticipantInterestStatementSearchModel { ParticipantId = participantId, ClientId = clientId, SubLoanSetupId = subLoan.Id, StatementDate = month.AddDays(14), ReportType = "PDF" };
            ParticipantInterestStatementModel statement = TestEnvironment.Get<IParticipantList>().GetParticipantInterestStatementList(search);
            Assert.Equal(participantName, statement.ParticipantName);
            Assert.Equal(2, statement.ParticipantInterestStatementList.Count());
            // Advances 1,000 + 1,000 = 2,000 and collections 0 + 100 = 100, from this month's two
            // rows only.
            Assert.Equal(2000m, statement.AdvancesTotal);
            Assert.Equal(100m, statement.CollectionsTotal);
            Assert.Equal(53m, statement.TotalInterestCharged);

            ReportExportModel export = TestEnvironment.Get<IParticipantList>().ExportParticipantInterestStatementReport(search);
            // The export carries two data sets in this order: the statement lines, then the header
            // and footer details taken from the summary.
            Assert.Equal(new[] { "dtParticipantStatements", "dtHeaderFooterDetails" }, export.ReportDataCollection.Select(x => x.DataSetName));
            Assert.Equal(50m, ((List<ParticipantInterestStatementHeaderFooterModel>)export.ReportDataCollection[1].ReportData)[0].MinimumInterestFee);
        }
    }
}
