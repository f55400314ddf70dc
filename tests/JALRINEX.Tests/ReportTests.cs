/*
 * Integration tests that check the figures of each report service against one known set of
 * accounts. ReportData builds that set once per test run through the application's own services: a
 * client, a linked customer, an assignment, invoices, two approvals, and then either a loan
 * advance or a cash application. Two lazily built instances exist, the plain one used by both test
 * classes and a cash one used by the open-discount and paid-invoice tests. Tests read its ids,
 * names and invoice numbers, run a report and compare totals, aging buckets and export rows. Two
 * tests post more (a 300 advance that is reversed, and a due-date change on invoice A), so other
 * tests in the run see those postings too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>
    /// One client with one customer and an approved assignment of three invoices, made through the code's own jobs
    /// (client, master client setup, customer, assignment, invoices, two approvals) plus one loan advance of 1,000.
    /// As of today the invoices are (amount, days past due, days since the invoice date):
    ///   A 1,000 eligible, due in 10 days (current), dated 20 days ago (1-30);
    ///   B 2,000 eligible, 45 days past due (31-60), dated 75 days ago (61-90);
    ///   C   500 ineligible, 100 days past due (91-120), dated 130 days ago (above 120).
    /// The approval posts 3,500 collateral to the master loan (advance rate 80 %).
    /// Cash (a second client, for the paid and open-discount reports): one invoice D of 1,000 due in 10 days, dated 5 days
    /// ago, approved, then a cash application paying 900 of it: a short pay (less than the client's short-pay rule, 95 % of
    /// the invoice) that leaves a follow-up invoice of 100 open as an open discount.
    /// </summary>
    public class ReportData
    {
        /// <summary>
        /// Lazy runs the constructor only on first use and then hands every caller the same
        /// instance, so all tests share one data set per variant. With the default thread-safe mode
        /// a constructor exception is cached, so one failed setup fails every test that reads Get.
        /// </summary>
        private static readonly Lazy<ReportData> Shared = new Lazy<ReportData>(() => new ReportData(false));
        private static readonly Lazy<ReportData> SharedCash = new Lazy<ReportData>(() => new ReportData(true));
        /// <summary>
        /// Random supplies the digits in the client number and the phone number. Next excludes its
        /// upper bound, so the client number is "RPT" plus five digits from 10000 to 99999, then
        /// "-1".
        /// </summary>
        private static readonly Random Rnd = new Random();
        public static ReportData Get { get { return Shared.Value; } }
        public static ReportData Cash { get { return SharedCash.Value; } }

        /// <summary>
        /// Built from DateTime.Now.Date, so Today is midnight with the machine's local offset.
        /// Every invoice date and every as-of date the tests use is an offset from it.
        /// </summary>
        public readonly DateTimeOffset Today = new DateTimeOffset(DateTime.Now.Date);
        /// <summary>
        /// These fields are filled once by the constructor and then only read by the tests.
        /// </summary>
        public int ClientId, CustomerId, MasterLoanId, AssignmentId;
        public string ClientName, CustomerName, InvoiceA, InvoiceB, InvoiceC, InvoiceD;

        /// <summary>
        /// The cash flag picks the branch after the assignment is saved: either invoice D with a
        /// cash application, or invoices A to C with an advance.
        /// </summary>
        private ReportData(bool cash)
        {
            ClientName = TestEnvironment.Unique("RptClient");
            // The cash client gets a short-pay rule of 95, and the other client gets 5. With 95,
            // paying 900 of 1,000 is 90 %, which is below 950, so the cash application treats it
            // as a short pay.
            ClientId = TestEnvironment.NewClient(ClientName, "RPT" + Rnd.Next(10000, 99999) + "-1", true, shortPayRule: cash ? 95m : 5m);
            // The master loan id is later passed as SubLoanSetupId on every maintenance save and
            // checked against the availability detail row.
            MasterLoanId = TestEnvironment.MasterLoanId(ClientId);

            CustomerName = TestEnvironment.Unique("RptCust ");
            var customer = new CustomerDetailModel
            {
                CustomerName = CustomerName, Address1 = "1 Main Street", City = "Dallas", State = "TX", Zip = "75001",
                Phone = "214-" + Rnd.Next(100, 999) + "-" + Rnd.Next(1000, 9999), CreatedBy = 1, IsActive = true
            };
            // These credit-insurance values make the customer a surcharge customer at 2. The
            // surcharge report expects 2 % and 20 on 1,000, and the customer-aging filter with
            // SurchargeCustomerId 1 expects to find this customer.
            customer.CreditInsurance.CreatedBy = 1;
            customer.CreditInsurance.Surcharge = true;
            customer.CreditInsurance.SurchargeFee = 2m;
            // Every service response here is checked for Status 1 before its Id is used. A failed
            // save therefore stops setup at that point instead of leaving a zero id behind.
            ResponseModel savedCustomer = TestEnvironment.Get<ICustomerDetail>().Save(customer);
            Assert.Equal(1, savedCustomer.Status);
            CustomerId = savedCustomer.Id;
            // The relationship model takes the customer id as a string. This link is what the NOA
            // report later shows as one "Not Sent" row.
            Assert.Equal(1, TestEnvironment.Get<ICustomerClientRelationship>().SaveCustClientRelationship(
                new CustomerClientRelationshipModel { ClientId = ClientId, CustomerId = CustomerId.ToString(), CreatedBy = 1, IsActive = true }).Status);

            // The totals match invoices A to C: 1,000 + 2,000 + 500 = 3,500 in all, and 3,000
            // eligible without C. The assignment starts in the pending-review workflow state that
            // the two approvals move on.
            ResponseModel assignment = TestEnvironment.Get<IAssignment>().SubmitAssignment(new AssignmentModel
            {
                ClientId = ClientId, AssignmentNumber = TestEnvironment.Unique("A"), AssignmentDate = Today,
                WorkflowRuleId = (int)GlobalEnums.WorkFlowRule.AssignmentPendingReview, TotalAmount = 3500m, InvoiceSum = 3500m,
                EligibleSum = 3000m, Notes = "schedule", CreatedBy = 1, AssignmentDocumentList = new List<DocumentGridModel>()
            });
            Assert.Equal(1, assignment.Status);
            // The invoice helper stamps AssignmentId on every invoice, so it must be set before
            // any invoice is inserted.
            AssignmentId = assignment.Id;
            if (cash)
            {
                // Invoice D is dated 5 days ago and due in 10, so the 100 left after the short pay
                // is current in the open-discount report.
                InvoiceD = Invoice(1000m, Today.AddDays(-5), Today.AddDays(10), true);
                // Each approval comes from a newly created user, so the two actions are recorded
                // against different approvers.
                Assert.Equal(1, Approve(TestEnvironment.NewUser().Id).Status);
                Assert.Equal(1, Approve(TestEnvironment.NewUser().Id).Status);
                int invoiceId;
                // The invoice helper returns only the invoice number, so the database id that the
                // cash application needs is read back here. Single relies on the unique invoice
                // number.
                using (var db = new JALRINEXEntities())
                {
                    invoiceId = db.Set<Invoice>().Single(x => x.InvoiceNo == InvoiceD).Id;
                }
                // The cash application pays 900 against invoice D's 1,000 on the master loan. A
                // small file is attached as a base64 data URI in the document list.
                ResponseModel applied = TestEnvironment.Get<IClientMaintenance>().Save(new ClientMaintenanceModel
                {
                    MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.CashApplication, ClientId = ClientId, ClientNo = ClientNo(),
                    SubLoanSetupId = MasterLoanId, CreatedBy = 1, IsActive = true,
                    ClientCash = new ClientCashModel
                    {
                        ClientId = ClientId, CustomerId = CustomerId, CheckNo = "CHK-" + InvoiceD, CheckAmount = 900m, ReceivedFrom = 2,
                        DocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "check.pdf", FileData = "data:application/pdf;base64," + Convert.ToBase64String(new byte[] { 37, 80, 68, 70 }) } },
                        InvoiceList = new List<ClientCashInvoiceModel> { new ClientCashInvoiceModel { Id = invoiceId, InvoiceAmount = 1000m, PaidAmount = 900m } }
                    }
                });
                // The service message is passed to the assertion so that a failed save shows why
                // it failed.
                Assert.True(applied.Status == 1, applied.Message);
                // The cash instance stops here. Its InvoiceA, InvoiceB and InvoiceC stay null and
                // it gets no advance, which keeps its reports limited to D.
                return;
            }
            InvoiceA = Invoice(1000m, Today.AddDays(-20), Today.AddDays(10), true);
            InvoiceB = Invoice(2000m, Today.AddDays(-75), Today.AddDays(-45), true);
            // C is the only invoice inserted with IsEligible false. That flag is where every
            // report's ineligible 500 comes from.
            InvoiceC = Invoice(500m, Today.AddDays(-130), Today.AddDays(-100), false);
            // The approvals come after all three invoices are inserted, and the advance after the
            // approvals, so the 1,000 is drawn against collateral already posted.
            Assert.Equal(1, Approve(TestEnvironment.NewUser().Id).Status);
            Assert.Equal(1, Approve(TestEnvironment.NewUser().Id).Status);
            Advance(1000m);
        }

        /// <summary>
        /// Each call opens a new context and returns the client number of the first
        /// MasterClientSetup row for this client. First throws if the client has no setup row.
        /// </summary>
        public string ClientNo()
        {
            using (var db = new JALRINEXEntities())
            {
                return db.Set<MasterClientSetup>().Where(x => x.ClientId == ClientId).Select(x => x.ClientNo).First();
            }
        }

        /// <summary>
        /// The invoice is saved with the same value as invoice and gross amount and no discount.
        /// Its PO number is derived from its own unique invoice number. The number is returned so
        /// tests can find the invoice in report rows.
        /// </summary>
        private string Invoice(decimal amount, DateTimeOffset date, DateTimeOffset due, bool eligible)
        {
            string number = TestEnvironment.Unique("INV");
            ResponseModel saved = TestEnvironment.Get<IInvoice>().InsertInvoice(new InvoiceModel
            {
                ClientId = ClientId, AssignmentId = AssignmentId, CustomerId = CustomerId, DocumentType = (int)GlobalEnums.AssignmentDocType.I,
                InvoiceNo = number, InvoiceDate = date, DueDate = due, PONumber = "PO-" + number, IsEligible = eligible,
                InvoiceAmount = amount, GrossAmount = amount, DiscountAmount = 0m, CreatedBy = 1
            });
            Assert.Equal(1, saved.Status);
            return number;
        }

        /// <summary>
        /// The caller asserts the returned response, so a rejected approval shows up at the call
        /// site.
        /// </summary>
        private ResponseModel Approve(int user)
        {
            return TestEnvironment.Get<IAssignment>().SubmitApproverActionForAssignment(
                new AssignmentApproverActionModel { AssignmentId = AssignmentId, Flag = "Approved", ActionBy = user });
        }

        /// <summary>A loan adjustment (advance) on the master loan; returns its transaction id.</summary>
        public int Advance(decimal amount)
        {
            // AdjustmentTypeId 4 is passed as it stands. The save runs on the master loan and uses
            // the client number read fresh from the database.
            ResponseModel saved = TestEnvironment.Get<IClientMaintenance>().Save(new ClientMaintenanceModel
            {
                MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.LoanAdjustment, ClientId = ClientId, ClientNo = ClientNo(),
                SubLoanSetupId = MasterLoanId, CreatedBy = 1,
                LoanAdjustment = new ClientLoanAdjustMentModel { AdjustmentTypeId = 4, LoanAdjustmentAmount = amount }
            });
            Assert.True(saved.Status == 1, saved.Message);
            using (var db = new JALRINEXEntities())
            {
                // The save response is not used to identify the posting. Instead the newest
                // transaction for this client whose ClientAdvances equals the amount is taken, by
                // highest Id. For example, Advance(300) in the transaction test returns the 300
                // row even though the 1,000 advance exists.
                return db.Set<Transaction>().Where(x => x.ClientId == ClientId && x.ClientAdvances == amount).Max(x => x.Id);
            }
        }

        /// <summary>
        /// The result set stored under the key is cast to T element by element, so T must match the
        /// objects the service put under that key.
        /// </summary>
        public static List<T> Rows<T>(ResultModel result, string key)
        {
            return result.Datas[key].Cast<T>().ToList();
        }
    }

    /// <summary>Reports A.</summary>
    public class ReportATests
    {
        /// <summary>
        /// This is the shared instance, not a fresh one per test, so figures posted by other tests
        /// in this run remain visible.
        /// </summary>
        private readonly ReportData d = ReportData.Get;

        /// <summary>
        /// Expected values are compared in bucket order: current, 1-30, 31-60, 61-90, 91-120, above
        /// 120. Array equality compares the values position by position.
        /// </summary>
        private static void Buckets(decimal?[] expected, decimal? c, decimal? d1, decimal? d31, decimal? d61, decimal? d91, decimal? d120)
        {
            Assert.Equal(expected, new[] { c, d1, d31, d61, d91, d120 });
        }

        [Fact]
        public void ARAgingAgesTheClientsOpenInvoicesByDueDateAndFiltersPastDueAndEligibility()
        {
            ResultModel all = TestEnvironment.Get<IARAging>().getARAgingSummaryDetail(new ARAgingSearchModel { AsofDate = d.Today });
            // The unfiltered report covers every client in the database, so the row is picked by
            // this client's id.
            ARAgingListModel client = ReportData.Rows<ARAgingListModel>(all, "ARAgingClientList").Single(x => x.ClientId == d.ClientId);
            // Aged by due date: A is due in 10 days (current), B is 45 days late (31-60), and C is
            // 100 days late (91-120).
            Buckets(new decimal?[] { 1000m, 0m, 2000m, 0m, 500m, 0m }, client.Current_, client.Days_1_30, client.Days_31_60, client.Days_61_90, client.Days_91_120, client.Days_Above120);
            Assert.Equal(3500m, client.Balance);
            Assert.Equal(3500m, ReportData.Rows<ARAgingListModel>(all, "CustomerList").Single(x => x.CustomerId == d.CustomerId).Balance);
            Assert.Equal("Ineligible", ReportData.Rows<ARAgingListModel>(all, "InvoiceList").Single(x => x.InvoiceNo == d.InvoiceC).Status);

            // The "30+" filter drops A, which is not yet due, and the eligibility filter drops C.
            // Only B remains for this client.
            ResultModel pastDue = TestEnvironment.Get<IARAging>().getARAgingSummaryDetail(new ARAgingSearchModel { AsofDate = d.Today, PastDue = "30+", Eligibility = 1 });
            Assert.Equal(new[] { d.InvoiceB }, ReportData.Rows<ARAgingListModel>(pastDue, "InvoiceList").Where(x => x.ClientId == d.ClientId).Select(x => x.InvoiceNo));

            // The export is narrowed by invoice A's number only, with the text "null" passed in
            // two fields as they stand. The single row is A's 1,000 in current.
            ReportExportModel export = TestEnvironment.Get<IARAging>().ExportARAgingReport(new ARAgingSearchModel { InvoiceNo = d.InvoiceA, PONumber = "null", PastDue = "null" });
            Assert.Equal(1000m, ((IEnumerable<ARAgingListModel>)export.ReportData).Single().Current_);
            Assert.Equal("rptARAgingReport.rdlc", export.ReportName);
        }

        [Fact]
        public void CustomerAgingTotalsTheCustomerAndListsItsInvoices()
        {
            ResultModel result = TestEnvironment.Get<ICustomerAging>().GetCustomerAging(new CustomerAgingModel { CustomerId = d.CustomerId.ToString(), AsofDate = d.Today });
            CustomerAgingListModel customer = ReportData.Rows<CustomerAgingListModel>(result, "CustomerAgingList").Single();
            Assert.Equal(new decimal?[] { 1000m, 0m, 2000m, 0m, 500m, 0m, 3500m },
                new[] { customer.Current_, customer.Days_1_30, customer.Days_31_60, customer.Days_61_90, customer.Days_91_120, customer.Days_above120, customer.Balance });
            Assert.Equal(d.ClientName, ReportData.Rows<CustomerAgingListModel>(result, "ClientList").Single().ClientName);
            // C was due 100 days before Today, so its PastDue is 100.
            Assert.Equal(100, ReportData.Rows<CustomerAgingListModel>(result, "InvoiceList").Single(x => x.InvoiceNo == d.InvoiceC).PastDue);
            // surcharge customers only (this customer is one) and the others
            Assert.Single(ReportData.Rows<CustomerAgingListModel>(TestEnvironment.Get<ICustomerAging>().GetCustomerAging(new CustomerAgingModel { CustomerId = d.CustomerId.ToString(), SurchargeCustomerId = 1 }), "CustomerAgingList"));
            // With SurchargeCustomerId 0 the same customer is excluded, because its credit
            // insurance has surcharge set.
            Assert.Empty(ReportData.Rows<CustomerAgingListModel>(TestEnvironment.Get<ICustomerAging>().GetCustomerAging(new CustomerAgingModel { CustomerId = d.CustomerId.ToString(), SurchargeCustomerId = 0 }), "CustomerAgingList"));
            // The "90+" filter leaves only C, which is 100 days late, so the single export row
            // carries a balance of 500.
            ReportExportModel export = TestEnvironment.Get<ICustomerAging>().ExportCustomerAgingReport(new CustomerAgingModel { CustomerId = d.CustomerId.ToString(), PastDue = "90+" });
            Assert.Equal(500m, ((IEnumerable<CustomerAgingListModel>)export.ReportData).Single().Balance);
        }

        [Fact]
        public void InvoiceDateAgingAgesByInvoiceDate()
        {
            ResultModel result = TestEnvironment.Get<IInvoiceDateAging>().getInvoiceDateAgingSummaryDetail(
                new InvoiceDateAgingSearchModel { AsofDate = d.Today, ClientId = d.ClientId, CustomerId = "0" });
            ARAgingListModel client = ReportData.Rows<ARAgingListModel>(result, "InvoiceDateAgingClientList").Single();
            // Aged by invoice date instead: A at 20 days goes in 1-30, B at 75 days in 61-90, and
            // C at 130 days above 120. Nothing is current.
            Buckets(new decimal?[] { 0m, 1000m, 0m, 2000m, 0m, 500m }, client.Current_, client.Days_1_30, client.Days_31_60, client.Days_61_90, client.Days_91_120, client.Days_Above120);
            // The "60+" filter keeps B (75 days) and C (130 days). Both sides are sorted so the
            // order of the service's rows does not matter.
            ReportExportModel export = TestEnvironment.Get<IInvoiceDateAging>().ExportInvoiceDateAgingReport(
                new InvoiceDateAgingSearchModel { ClientId = d.ClientId, CustomerId = d.CustomerId.ToString(), PastDue = "60+" });
            Assert.Equal(new[] { d.InvoiceB, d.InvoiceC }.OrderBy(x => x), ((IEnumerable<ARAgingListModel>)export.ReportData).Select(x => x.InvoiceNo).OrderBy(x => x));
        }

        [Fact]
        public void AvailabilityIsEligibleCollateralTimesAdvanceRateLessFundsEmployed()
        {
            ResultModel result = TestEnvironment.Get<IAvailabilityReport>().getAvailabilityReportSummary(new AvailabilityReportSearchModel { ClientId = d.ClientId, AsofDate = d.Today });
            AvailabilityReportListModel row = ReportData.Rows<AvailabilityReportListModel>(result, "AvailabilitySummary").Single();
            // 3,500 collateral - 500 ineligible = 3,000 x 80 % = 2,400 - 1,000 advanced = 1,400
            Assert.Equal(new[] { 3500m, 500m, 3000m, 2400m, 1000m, 1400m },
                new[] { row.CollateralBalance, row.InEligibleCollateral, row.EligibleCollateral, row.MaximumFundsEmployed, row.FundsEmployed, row.AvailabilityOrOverAdvance });
            // The single detail row is the master loan that the collateral and the advance were
            // posted to.
            Assert.Equal(d.MasterLoanId, ReportData.Rows<AvailabilityReportListModel>(result, "AvailabilityDetail").Single().SubLoanSetupId);
        }

        [Fact]
        public void ManagementDashboardShowsTheLoanAndTheClientAging()
        {
            ResultModel result = TestEnvironment.Get<IManagementDashBoard>().getManagementDashBoardReportSummary(new ManagementDashboardSearchModel { ClientId = d.ClientId, Date = d.Today });
            ManagementDashboardListModel row = ReportData.Rows<ManagementDashboardListModel>(result, "ManagementDashBoardSummary").Single(x => x.ClientId == d.ClientId);
            // These figures repeat the availability arithmetic: 3,500 gross, 500 ineligible, 3,000
            // net, 1,000 loaned and 1,400 available. Sales month to date equals the 3,500
            // assignment.
            Assert.Equal(new decimal?[] { 3500m, 500m, 3000m, 1000m, 1400m, 3500m },
                new[] { row.GrossCollateral, row.Ineligibles, row.NetCollateral, row.LoanBalance, row.Availability, row.SalesMTD });
            ClientAgingSummaryModel aging = ReportData.Rows<ClientAgingSummaryModel>(result, "ClientSummaryAgingDetailList").Single();
            // The client aging matches the due-date buckets of the AR aging test: A 1,000 current,
            // B 2,000 in 31-60, C 500 in 91-120, 3,500 in all.
            Assert.Equal(new decimal?[] { 3500m, 1000m, 2000m, 500m }, new[] { aging.TotalReceivables, aging.Current_, aging.Days_31_60, aging.Days_91_120 });
            ReportExportModel export = TestEnvironment.Get<IManagementDashBoard>().ExportManagementDashBoardReport(new ManagementDashboardSearchModel { ClientId = d.ClientId, Date = d.Today });
            ManagementDashboardExportModel line = ((IEnumerable<ManagementDashboardExportModel>)export.ReportData).Single(x => x.ClientId == d.ClientId);
            Assert.Equal(new decimal?[] { 3500m, 2000m }, new[] { line.GrossCollateral, line.Days_31_60 });
        }

        [Fact]
        public void TransactionReportRunsTheBalancesAndReversalPostsAnOffsetOnce()
        {
            var filter = new TransactionFilterModel { ClientId = d.ClientId };
            List<TransactionListModel> rows = TestEnvironment.Get<ITransactionReport>().GetTransactionReportList(filter).ToList();
            // The approval produced exactly one assignment-type transaction for this client, and
            // it carries the full 3,500 collateral.
            TransactionListModel posted = rows.Single(x => x.TransactionTypeId == (int)GlobalEnums.TransactionType.Assignment);
            Assert.Equal(3500m, posted.CollateralAmount);
            TransactionListModel advance = rows.Single(x => x.ClientAdvances == 1000m);
            // The advance row carries running balances: reserves are collateral minus funds
            // employed, 3,500 - 1,000 = 2,500.
            Assert.Equal(new[] { 3500m, 1000m, 2500m }, new[] { advance.TotalCollateral, advance.FundsEmployed, advance.TotalReserves });

            // A second advance of 300 is posted only so there is something to reverse. Advance
            // returns its transaction id.
            int extra = d.Advance(300m);
            ResponseModel reversed = TestEnvironment.Get<ITransactionReport>().ReverseTransaction(new TransactionReversalModel { TransactionId = extra, ModifiedBy = 1, ReversalNotes = "posted twice" });
            Assert.Equal(1, reversed.Status);
            // A second reversal of the same transaction returns status 0, so the offset is posted
            // only once.
            Assert.Equal(0, TestEnvironment.Get<ITransactionReport>().ReverseTransaction(new TransactionReversalModel { TransactionId = extra, ModifiedBy = 1, ReversalNotes = "again" }).Status);
            // The newest transaction is the offset: -300 in advances, which brings funds employed
            // back to 1,000 + 300 - 300 = 1,000.
            TransactionListModel last = TestEnvironment.Get<ITransactionReport>().GetTransactionReportList(filter).OrderBy(x => x.Id).Last();
            Assert.Equal(-300m, last.ClientAdvances);
            Assert.Equal(1000m, last.FundsEmployed);

            // The window runs from midnight today to now and covers all postings. The +300 and
            // -300 cancel out, so advances still total 1,000.
            TransactionSummaryListModel summary = TestEnvironment.Get<ITransactionReport>().GetTransactionSummaryReport(
                new TransactionSummarySearchModel { ClientId = d.ClientId, StartDate = d.Today, EndDate = DateTimeOffset.Now }).Single();
            Assert.Equal(new[] { 3500m, 1000m }, new[] { summary.Assignment, summary.ClientAdvances });
            ReportExportModel details = TestEnvironment.Get<ITransactionReport>().ExportClientTransactionDetails(
                new ClientTransactionSummarySearchModel { ClientId = d.ClientId, StartDate = d.Today, EndDate = DateTimeOffset.Now });
            Assert.Equal(1000m, ((IEnumerable<ClientTransactionSummaryListModel>)details.ReportData).Single().ClientAdvances);
            // In the PDF export the table holds formatted text, so the check looks for the string
            // "$3,500.00" in some row.
            DataTable pdf = TestEnvironment.Get<ITransactionReport>().ExportTransactionReportDT(new TransactionFilterModel { ClientId = d.ClientId, reportType = "PDF" });
            Assert.Contains(pdf.Rows.Cast<DataRow>(), r => r.ItemArray.Contains("$3,500.00"));
        }

        [Fact]
        public void LoanLedgerGivesTheDaysMovementsAndBalances()
        {
            LoanLedgerReportListModel day = TestEnvironment.Get<ILoanLedgerReport>().GetLoanLedgerReportList(
                new LoanLedgerReportModel { ClientId = d.ClientId, SubLoanSetupId = d.MasterLoanId }).Last();
            // The last ledger row is today, the only day with postings. It shows 3,500 sales and
            // 1,000 net advances, and 2,500 reserves from 3,500 - 1,000.
            Assert.Equal(new[] { 3500m, 1000m, 3500m, 1000m, 2500m }, new[] { day.Sales, day.Advances, day.TotalCollateral, day.FundsEmployed, day.Reserves });
        }

        [Fact]
        public void ERST01ListsTodaysTransactionsOnScreenInExcelPdfAndAsAFile()
        {
            IERS_T01Report report = TestEnvironment.Get<IERS_T01Report>();
            // The filter object is reused: first for the on-screen list and the Excel table, then
            // for the PDF table after reportType changes.
            var filter = new ERS_T01ReportModel { StartDate = DateTimeOffset.Now, IsDailyClientReport = true, reportType = "Excel" };
            Assert.Contains(report.GetERS_T01Report(filter), x => x.ClientName == d.ClientName && x.CollateralAmount == 3500m);
            DataTable table = report.ExportERS_T01ReportDT(filter);
            // The Excel export takes a DataSet, so the table is wrapped in one and given the name
            // "ERS_T01Report".
            var ds = new DataSet();
            ds.Tables.Add(table);
            ds.Tables[0].TableName = "ERS_T01Report";
            Assert.NotNull(report.ExportERS_T01ReportDTInExcel(ds));
            filter.reportType = "PDF";
            // With reportType PDF the amounts come back as formatted strings, so the row is
            // matched on the client name and "$3,500.00".
            DataTable pdfTable = report.ExportERS_T01ReportDT(filter);
            Assert.Contains(pdfTable.Rows.Cast<DataRow>(), r => r.ItemArray.Contains(d.ClientName) && r.ItemArray.Contains("$3,500.00"));
            // The directory passed to the file export ends in a separator. The file export returns
            // the written path, and a non-zero length shows content was written.
            string dir = Path.Combine(TestEnvironment.Root, ".local", "files", "reports") + Path.DirectorySeparatorChar;
            string file = report.ExportERST01Report("ERS_T01", dir);
            Assert.True(new FileInfo(file).Length > 0);
        }

        [Fact]
        public void ERSC01ListsTheLoanStatusWithItsOpenInvoices()
        {
            IERS_C01Report report = TestEnvironment.Get<IERS_C01Report>();
            List<ERS_C01ReportListModel> rows = report.GetERS_C01Report(new ERS_C01ReportModel()).Where(x => x.ClientId == d.ClientId).ToList();
            // The list has one row per open invoice of the client, three here. Each row repeats
            // the loan-level gross collateral of 3,500.
            Assert.Equal(3, rows.Count);
            Assert.All(rows, x => Assert.Equal(3500m, x.GrossCollateral));
            Assert.Equal(2000m, rows.Single(x => x.InvoiceNo == d.InvoiceB).Days_31_60);
            DataTable pdf = report.ExportERS_C01ReportDT(new ERS_C01ReportModel { reportType = "PDF" });
            // The PDF table is unfiltered, so it is searched for the row holding C's number
            // together with its "$500.00".
            Assert.Contains(pdf.Rows.Cast<DataRow>(), r => r.ItemArray.Contains(d.InvoiceC) && r.ItemArray.Contains("$500.00"));
            string dir = Path.Combine(TestEnvironment.Root, ".local", "files", "reports") + Path.DirectorySeparatorChar;
            Assert.True(new FileInfo(report.ExportERSC01Report("ERS_C01", dir)).Length > 0);
        }
    }

    /// <summary>Reports B.</summary>
    public class ReportBTests
    {
        /// <summary>
        /// This instance is used by every test in this class except the open-discount and
        /// paid-invoice tests, which read the cash instance.
        /// </summary>
        private readonly ReportData d = ReportData.Get;

        [Fact]
        public void OpenDiscountAgesTheShortPayRemainder()
        {
            ReportData c = ReportData.Cash;
            ResultModel result = TestEnvironment.Get<IOpenDiscount>().GetOpenDiscountReport(new OpenDiscountSearchModel { ClientId = c.ClientId });
            OpenDiscountReportListModel client = ReportData.Rows<OpenDiscountReportListModel>(result, "ClientList").Single();
            // The remainder is 1,000 - 900 = 100. It is current because D is due in 10 days, so
            // 1-30 is 0.
            Assert.Equal(new[] { 100m, 100m, 0m }, new[] { client.Subtotal, client.Current_, client.Days_1_30 });
            OpenDiscountReportListModel invoice = TestEnvironment.Get<IOpenDiscount>().GetInvoiceListOnFilter(new OpenDiscountSearchModel { ClientId = c.ClientId }).Single();
            // The open-discount invoice is the follow-up one: its number starts with D's number
            // but is not D itself.
            Assert.StartsWith(c.InvoiceD, invoice.InvoiceNo);
            Assert.NotEqual(c.InvoiceD, invoice.InvoiceNo);
            // A filter on an invoice number that does not exist returns an empty list rather than
            // failing.
            Assert.Empty(TestEnvironment.Get<IOpenDiscount>().GetInvoiceListOnFilter(new OpenDiscountSearchModel { ClientId = c.ClientId, InvoiceNo = "NO-SUCH" }));
        }

        [Fact]
        public void PaidInvoiceReportShowsThePaymentAndTheDeduction()
        {
            ReportData c = ReportData.Cash;
            // The export runs with an empty filter across all clients, and the cash client's
            // single row is picked out.
            ReportExportModel export = TestEnvironment.Get<IPaidInvoice>().ExportPaidInvoiceReport(new PaidInvoiceModel());
            PaidInvoiceModel paid = ((IEnumerable<PaidInvoiceModel>)export.ReportData).Single(x => x.ClientId == c.ClientId);
            // The row pairs D's 1,000 gross with the 900 collected and the 100 difference as
            // deductions.
            Assert.Equal(new object[] { c.InvoiceD, 1000m, 900m, 100m }, new object[] { paid.InvoiceNo, paid.GrossAmount, paid.CollectedAmount, paid.InvoiceDeductions });
            Assert.Equal("PaidInvoice.rdlc", export.ReportName);
        }

        [Fact]
        public void NOAReportShowsTheRelationshipsNoticeAsNotSent()
        {
            // CustomerId is passed as the text "null", as it stands, and the window runs from
            // midnight today to now.
            List<NOAReportListModel> rows = TestEnvironment.Get<INOAReport>().GetNOAReportList(
                new NOAReportModel { ClientId = d.ClientId, CustomerId = "null", StartDate = d.Today, EndDate = DateTimeOffset.Now }).ToList();
            NOAReportListModel row = rows.Single();
            // The only relationship of this client shows as "Not Sent", with TypeId 1.
            Assert.Equal(new object[] { d.CustomerName, "Not Sent", 1 }, new object[] { row.CustomerName, row.Type, row.TypeId });
            // Asking for completed notices returns nothing, since no notice has been recorded for
            // this client.
            Assert.Empty(TestEnvironment.Get<INOAReport>().GetNOAReportList(new NOAReportModel { ClientId = d.ClientId, Type = (int)GlobalEnums.NOAType.Completed }));
        }

        [Fact]
        public void SurchargeIsTheNetOfTheMonthsInvoicesTimesTheCustomersPercent()
        {
            // only invoice A (1,000) is dated in its month; the customer's surcharge is 2 %
            ResultModel result = TestEnvironment.Get<ISurchargeReport>().GetSurchargeReport(
                new SurchargeReportSearchModel { CustomerId = d.CustomerId.ToString(), StatementDate = d.Today.AddDays(-20) });
            // The statement date is invoice A's own date, 20 days ago, so the report works on that
            // month.
            SurchageReportListModel customer = ReportData.Rows<SurchageReportListModel>(result, "CustomerSurchargeList").Single();
            // 2 % of A's 1,000 net is 20.
            Assert.Equal(new decimal?[] { 1000m, 2m, 20m }, new decimal?[] { customer.NetAmount, customer.CustomerSurchargePercentage, customer.CustomerSurchargeAmount });
            Assert.Equal(d.ClientName, ReportData.Rows<SurchageReportListModel>(result, "ClientSurchargeList").Single().ClientName);
        }

        [Fact]
        public void TermChangeReportListsTheApprovedDueDateChange()
        {
            // invoice A moves from due in 10 days to due in 20 days: still current for the other reports
            int invoiceId;
            // The term change needs the database id of invoice A, so it is read by A's unique
            // number.
            using (var db = new JALRINEXEntities())
            {
                invoiceId = db.Set<Invoice>().Single(x => x.InvoiceNo == d.InvoiceA).Id;
            }
            DateTimeOffset revised = d.Today.AddDays(20);
            // The selected invoice carries its current due date, Today + 10, and the change asks
            // for Today + 20. The save only creates a pending request.
            Assert.Equal(1, TestEnvironment.Get<IClientMaintenance>().Save(new ClientMaintenanceModel
            {
                MaintenanceTypeId = (int)GlobalEnums.ClientMaintenanceType.TermChange, ClientId = d.ClientId, ClientNo = d.ClientNo(),
                SubLoanSetupId = d.MasterLoanId, IsActive = true, CreatedBy = 1,
                TermChange = new TermChangeModel
                {
                    ClientId = d.ClientId, CustomerId = d.CustomerId, DueDate = revised, Notes = "extended", CreatedBy = 1,
                    selectedinvoices = new List<ClientTermChangeInvoiceModel> { new ClientTermChangeInvoiceModel { InvoiceId = invoiceId, DueDate = d.Today.AddDays(10) } }
                }
            }).Status);
            // The pending request appears in the approval list. Its Id is what the approval call
            // needs.
            TermChangeApprovalListModel pending = TestEnvironment.Get<IApproval>().GetTermChangeApprovalList().Single(x => x.InvoiceId == invoiceId);
            // Before approval the term-change report is empty for this client, so only approved
            // changes are listed.
            Assert.Empty(TestEnvironment.Get<ITermChanges>().GetTermChangesList(new TermChangeReportModel { ClientId = d.ClientId, CustomerId = "null" }));
            // Approving the request with IsApproved true is what moves A's due date to the revised
            // value.
            Assert.Equal(1, TestEnvironment.Get<IApproval>().AppOrDelTermsChange(new TermsChangeUpdateModel
            {
                selctedTermChanges = new List<TermsChangeRecord> { new TermsChangeRecord { Id = (int)pending.Id, InvoiceId = invoiceId, RevisedDueDate = revised } },
                UserId = 1, IsActive = true, IsApproved = true
            }).Status);

            TermChangeReportListModel row = TestEnvironment.Get<ITermChanges>().GetTermChangesList(
                new TermChangeReportModel { ClientId = d.ClientId, CustomerId = d.CustomerId.ToString(), StartDate = d.Today, EndDate = DateTimeOffset.Now }).Single();
            // The row shows both due dates, Today + 10 before and Today + 20 after, with A's
            // 1,000.
            Assert.Equal(new object[] { d.InvoiceA, d.Today.AddDays(10), revised, 1000m }, new object[] { row.InvoiceNo, row.DueDate, row.RevisedDueDate, row.InvoiceAmount });
        }

        [Fact]
        public void IneligibleReportAgesTheIneligibleInvoiceAndTheClientDrillDown()
        {
            // AsofDate is set from DateTime.Now.Date here, not from the Today offset value.
            var search = new IneligibleInvoiceReportModel { ClientId = d.ClientId, AsofDate = DateTime.Now.Date };
            ResultModel result = TestEnvironment.Get<IIneligibleInvoice>().GetIneligbleInoviceReport(search);
            IneligibleInvoiceListModel client = ReportData.Rows<IneligibleInvoiceListModel>(result, "ClientList").Single();
            // Only C is ineligible, so the client's ineligible total is C's 500. It sits in 91-120
            // because C is 100 days past due.
            Assert.Equal(new[] { 500m, 500m, 0m }, new[] { client.IneligibleAmount, client.Days_91_120, client.Current_ });
            Assert.Equal(d.InvoiceC, ReportData.Rows<IneligibleInvoiceListModel>(result, "InvoiceList").Single().InvoiceNo);

            // This drill-down lists all three open invoices with their eligibility flags, not only
            // the ineligible one.
            List<ClientAgingListModel> invoices = TestEnvironment.Get<IIneligibleInvoice>().GetInvoiceList(d.ClientId, d.Today).ToList();
            Assert.Equal(3, invoices.Count);
            Assert.False(invoices.Single(x => x.InvoiceNo == d.InvoiceC).IsEligible);
            // Filtering by a due date of Today - 45 picks out B alone, which shows its 2,000 in
            // 31-60.
            ClientAgingListModel due = TestEnvironment.Get<IIneligibleInvoice>().GetInvoiceListOnClientAgingFilter(
                new ClientAgingModel { ClientId = d.ClientId, DueDate = d.Today.AddDays(-45), AsOfDate = d.Today }).Single();
            Assert.Equal(2000m, due.Days_31_60);
        }

        [Fact]
        public void VerificationReportCountsTheClientsVerifiedInvoices()
        {
            VerificationReportListModel row = TestEnvironment.Get<IVerificationReport>().GetVerificationReport(
                new VerificationReportSearchModel { ClientId = d.ClientId, Status = -1, BorrowingvsNonBorrowing = 1 }).Single();
            // Gross AR is the 3,500 of the three invoices and funds employed is the 1,000 advance.
            // Nothing has been verified, so the verified amount is 0.
            Assert.Equal(new[] { 3500m, 1000m, 0m }, new[] { row.GrossAR, row.FundsEmployed, row.AmountVerified });
            Assert.Equal(new[] { 3, 0 }, new[] { row.InvoiceCount, row.VerifiedInvoices });
            // With BorrowingvsNonBorrowing set to 0 there is no row for this client, while the
            // value 1 above returned one.
            Assert.Empty(TestEnvironment.Get<IVerificationReport>().GetVerificationReport(
                new VerificationReportSearchModel { ClientId = d.ClientId, Status = -1, BorrowingvsNonBorrowing = 0 }));
        }

        [Fact]
        public void VerificationDetailListsTheOpenInvoicesWithTheClientTotal()
        {
            ResultModel result = TestEnvironment.Get<IVerificationDetail>().GetVerificationDetail(
                new VerificationDetailSearchModel { ClientId = d.ClientId, Status = -1, BorrowingvsNonBorrowing = -1 });
            // Each of the three open invoices is listed, and the total row adds them to 3,500.
            Assert.Equal(3, result.Datas["VerificationDetailList"].Count());
            Assert.Equal(3500m, ReportData.Rows<VerificationDetailListModel>(result, "VerificationTotalList").Single().InvoiceTotalAmount);
        }

        [Fact]
        public void CustomerStatementReadsBothResultSetsSavesThePdfAndMailsTheContacts()
        {
            ICustomerStatement statement = TestEnvironment.Get<ICustomerStatement>();
            // The statement data holds two result sets: index 0 is the header totals and index 1
            // the invoice lines.
            ReportExportModel report = statement.GetCustomerStatementReportData(d.CustomerId);
            CustomerStatementModel head = ((IEnumerable<CustomerStatementModel>)report.ReportDataCollection[0].ReportData).Single();
            Assert.Equal(new decimal?[] { 3500m, 1000m, 2000m, 500m }, new[] { head.TotalAR, head.CurrentAR, head.Days_31_60, head.Days_91 });
            // Sequence equality checks order too. The lines run C, B, A, which is oldest first by
            // both invoice date and due date.
            Assert.Equal(new[] { d.InvoiceC, d.InvoiceB, d.InvoiceA }, ((IEnumerable<CustomerStatementInvoiceModel>)report.ReportDataCollection[1].ReportData).Select(x => x.InvoiceNumber));

            // The statement is saved as a file under a name built from the customer id, and the
            // returned path is checked for content.
            string file = statement.SaveCustomerStatementFile(report, "Stmt" + d.CustomerId);
            Assert.True(new FileInfo(file).Length > 0);
            // A unique address lets the mail check below find only the message from this run.
            string email = TestEnvironment.Unique("ap") + "@example.com";
            // IsEmail is set on the new contact, so the contact is among those the statement is
            // sent to.
            Assert.Equal(1, TestEnvironment.Get<IMasterCustomerContacts>().SaveContact(new MasterCustomerContactsModel
            {
                CustomerId = d.CustomerId, ContactName = "Accounts Payable", Email = email, IsEmail = true, CreatedBy = 1
            }).Status);
            TestEnvironment.Get<ICustomerStatement>().sendCustomerStatementToContacts(d.CustomerId, d.CustomerName, file);
            // Exactly one captured mail went to the new contact's address.
            Assert.Single(TestEnvironment.MailsWith(email));
        }
    }
}
