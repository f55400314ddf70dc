/*
 * Runs report batches by name and checks what they deliver. RunBatch snapshots the Maildir,
 * invokes the batch, and returns the single new message with the expected subject. Workbooks turns
 * that message's spreadsheet attachments into rows of cell text, which RowWith and Amount read by
 * header name. Other tests cover customer statements written as PDF files and mailed, template
 * filling in the e-mail service, the document store, and RDLC rendering. ReportFiguresTests builds
 * one shared client scenario, once per run through a Lazy, and compares the report figures with
 * values traced from its inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using JALRINEX.Business;
using JALRINEX.Business.Common;
using JALRINEX.Models;
using MimeKit;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>
    /// The report batches run by name through the start, the e-mail service,
    /// the document store and the RDLC rendering. A batch's mail is read back from the Maildir.
    /// </summary>
    public class ReportBatchTests
    {
        private const int User = 1;
        /// <summary>
        /// Every report batch mails to this address; RunBatch checks the message's single To
        /// mailbox against it.
        /// </summary>
        private const string ReportsAddress = "reports@jalrinex.local";

        /// <summary>Runs a batch by name and returns the one message it delivered with that subject.</summary>
        internal static MimeMessage RunBatch(string batchName, string subject)
        {
            // Delivered mail is read as files from the new folder of the Maildir under the test
            // root.
            string maildir = Path.Combine(TestEnvironment.Root, ".local", "maildir", "new");
            // Files present before the run are remembered so that only this run's deliveries are
            // examined. When the folder does not exist yet, the snapshot is empty and every file
            // found afterwards counts as new.
            HashSet<string> before = new HashSet<string>(Directory.Exists(maildir) ? Directory.GetFiles(maildir) : new string[0]);
            // The batch delegate is looked up by name and invoked in this process, so the folder
            // is read only after the batch returns.
            JALRINEX.Batch.Program.BatchProcesses[batchName]();
            // New files are parsed as MIME messages and kept only when their subject matches after
            // trimming both sides, which ignores other mail in the folder.
            List<MimeMessage> mails = Directory.GetFiles(maildir).Where(f => !before.Contains(f))
                .Select(f => MimeMessage.Load(f)).Where(m => m.Subject.Trim() == subject.Trim()).ToList();
            // A batch that sends this subject twice, or not at all, fails here.
            Assert.Single(mails);
            Assert.Equal(ReportsAddress, mails[0].To.Mailboxes.Single().Address);
            return mails[0];
        }

        /// <summary>The attached workbooks of a message, by file name, each as its first sheet's used rows.</summary>
        internal static Dictionary<string, List<string[]>> Workbooks(MimeMessage message)
        {
            // Entries are keyed by attachment file name, so two attachments with the same name
            // leave only the later one.
            Dictionary<string, List<string[]>> books = new Dictionary<string, List<string[]>>();
            foreach (MimePart part in message.Attachments.OfType<MimePart>())
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // DecodeTo undoes the transfer encoding, such as base64, and the stream is
                    // rewound so that the workbook reads from its start.
                    part.Content.DecodeTo(stream);
                    stream.Position = 0;
                    using (XLWorkbook workbook = new XLWorkbook(stream))
                    {
                        IXLWorksheet sheet = workbook.Worksheets.First();
                        // An empty sheet has no last used column and gets width 0. Otherwise every
                        // row is read from column 1 to the sheet's last used column, so rows using
                        // fewer cells are padded with empty strings and line up with the header
                        // row, rows[0]. For example, with headers in A to E, a row filling only A
                        // to C still yields five strings.
                        int columns = sheet.LastColumnUsed() == null ? 0 : sheet.LastColumnUsed().ColumnNumber();
                        books[part.FileName] = sheet.RowsUsed().Select(r => Enumerable.Range(1, columns).Select(c => Text(r.Cell(c))).ToArray()).ToList();
                    }
                }
            }
            return books;
        }

        /// <summary>A cell's text; a formula cell's is what the formula computes, or the formula where that fails (a division by 0).</summary>
        private static string Text(IXLCell cell)
        {
            try
            {
                // Formula results are formatted with the invariant culture, so numbers use '.' as
                // Amount's invariant parse expects; plain cells give their text as stored.
                return cell.HasFormula ? Convert.ToString(cell.Value, System.Globalization.CultureInfo.InvariantCulture) : cell.GetString();
            }
            catch (ClosedXML.Excel.CalcEngine.Exceptions.CalcEngineException)
            {
                return cell.FormulaA1;
            }
        }

        private static int CreateClient(string name, decimal creditLimit)
        {
            // The last eight characters of the name are parsed as hexadecimal, reduced modulo
            // 100000 and padded to five digits. A name ending in "0000002A" therefore gives code
            // "CLT00042-1", while a name not ending in eight hex digits makes Convert throw
            // FormatException.
            return TestEnvironment.NewClient(name, "CLT" + (Convert.ToInt64(name.Substring(name.Length - 8), 16) % 100000).ToString("D5") + "-1", false, creditLimit: creditLimit);
        }

        /// <summary>A client, a customer and one invoice of an approved assignment posted today, dated daysOld days ago.</summary>
        private static void AddInvoice(string clientName, string customerName, string invoiceNo, decimal amount, int daysOld)
        {
            // Each invoice gets its own client, with a credit limit of 100,000.
            int clientId = CreateClient(clientName, 100000m);
            CustomerDetailModel customer = new CustomerDetailModel
            {
                CustomerName = customerName, Address1 = "1 Main Street", City = "Dallas", State = "TX", Zip = "75001",
                Phone = "214-" + new Random().Next(100, 999) + "-" + new Random().Next(1000, 9999), CreatedBy = User, IsActive = true
            };
            customer.CreditInsurance.CreatedBy = User;
            ResponseModel saved = TestEnvironment.Get<ICustomerDetail>().Save(customer);
            // The customer must save with Status 1 before its Id is used on the invoice.
            Assert.Equal(1, saved.Status);
            using (JALRINEXEntities db = new JALRINEXEntities())
            {
                // The assignment is written straight through the entities, already in the approved
                // workflow state with today's approval date, without going through the approval
                // services.
                Assignment assignment = new Assignment
                {
                    ClientId = clientId, WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.AssignmentApproved, AssignmentNumber = invoiceNo,
                    AssignmentDate = DateTimeOffset.Now, ApprovedDate = DateTimeOffset.Now, IsActive = true, TotalAmount = amount,
                    CreatedBy = User, CreatedOn = DateTimeOffset.Now
                };
                db.Set<Assignment>().Add(assignment);
                // SaveChanges runs before the invoice is added, so the assignment's generated Id
                // is known for the invoice's AssignmentId.
                db.SaveChanges();
                // InvoiceDate lies daysOld days back and InvoiceDueDate 30 days after it. With
                // daysOld 45, the invoice is dated 45 days ago and fell due 15 days ago.
                db.Set<Invoice>().Add(new Invoice
                {
                    CustomerId = saved.Id, AssignmentId = assignment.Id, DocumentType = 10, InvoiceNo = invoiceNo,
                    InvoiceDate = DateTimeOffset.Now.AddDays(-daysOld), InvoiceDueDate = DateTimeOffset.Now.AddDays(30 - daysOld),
                    InvoiceAmount = amount, GrossAmount = amount, IsEligible = true, IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
                });
                db.SaveChanges();
            }
        }

        private static string[] RowWith(List<string[]> rows, string column, string value)
        {
            // The column's position comes from the header row, rows[0], and Single requires
            // exactly one row to hold the value there. A header that is not present gives index -1
            // and an IndexOutOfRangeException.
            return rows.Single(r => r[Array.IndexOf(rows[0], column)] == value);
        }

        internal static decimal Amount(List<string[]> rows, string[] row, string column)
        {
            // Dollar signs and thousands separators are stripped before an invariant parse, so
            // "$1,234.50" becomes 1234.50.
            return decimal.Parse(row[Array.IndexOf(rows[0], column)].Replace("$", "").Replace(",", ""), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The daily sales, monthly aging and invoice-date aging batches on an invoice posted today: the sales row, the AR balance and the invoice-date bucket.</summary>
        [Fact]
        public void SalesAndAgingBatchesListAnInvoicePostedToday()
        {
            string client = TestEnvironment.Unique("Client"), customer = TestEnvironment.Unique("Cust "), invoiceNo = TestEnvironment.Unique("INV");
            // The amount 1234.5 is what each report below is checked against, and the age of 45
            // days places the invoice in the 31 to 60 day bucket.
            AddInvoice(client, customer, invoiceNo, 1234.5m, 45);

            // The daily sales mail carries a single workbook, in which this invoice's row is found
            // by its number.
            List<string[]> sales = Workbooks(RunBatch("SendDailySalesReport", "Daily Sales Report")).Values.Single();
            string[] sale = RowWith(sales, "InvoiceNumber", invoiceNo);
            Assert.Equal(client, sale[Array.IndexOf(sales[0], "ClientName")]);
            Assert.Equal(customer, sale[Array.IndexOf(sales[0], "CustomerName")]);
            Assert.Equal(1234.5m, Amount(sales, sale, "InvoiceAmount"));

            // The monthly aging mail holds two workbooks, and the AR aging one is chosen by its
            // file name prefix.
            List<string[]> arAging = Workbooks(RunBatch("SendMonthlyARandCustomerAgingReport", "Monthly Aging Reports"))
                .Single(b => b.Key.StartsWith("MonthlyARAgingReport")).Value;
            // Nothing has been paid on the invoice, so the client's AR balance equals the invoice
            // amount.
            Assert.Equal(1234.5m, Amount(arAging, RowWith(arAging, "ClientName", client), "Balance"));

            List<string[]> byInvoiceDate = Workbooks(RunBatch("SendCustomerAgingByInvoiceDate", "Customer Summary Aging - by Invoice Date")).Values.Single();
            // The customer name may sit in any column of this sheet, so the row is found by
            // searching all of its cells.
            string[] aged = byInvoiceDate.Single(r => r.Contains(customer));
            Assert.Equal(1234.5m, Amount(byInvoiceDate, aged, "Days_31_60"));
            // With a single invoice, the bucket amount and the total are the same 1234.5.
            Assert.Equal(1234.5m, Amount(byInvoiceDate, aged, "Total"));
        }

        /// <summary>
        /// Each report batch builds its workbook(s) from its procedure and mails them to
        /// the configured address with the logo inline; every attachment opens and has its header row.
        /// </summary>
        [Theory]
        [InlineData("SendMonthlyClientReport", "Monthly Client Reports", 2)]
        [InlineData("SendTransSummaryReport", "Transaction Summary Report", 1)]
        [InlineData("SendDailySalesReport", "Daily Sales Report", 1)]
        [InlineData("SendMonthlySalesReport", "Monthly Sales Report", 1)]
        [InlineData("SendGLTrialBalanceReport", "GL Trial Balance Report", 1)]
        [InlineData("SendMonthlyGLTrialBalanceReport", "Monthly GL Trial Balance Report", 1)]
        [InlineData("SendMonthlyARandCustomerAgingReport", "Monthly Aging Reports", 2)]
        [InlineData("SendMonthlyDebtorReviewReport", "Monthly Debtor Review Report", 1)]
        [InlineData("SendMonthlyLoanBalanceComparisonReport", "Monthly Loan Balance Comparison Report", 1)]
        [InlineData("SendMonthlyVerificationReport", "Monthly Verification Reports", 1)]
        [InlineData("SendVerificationAnalysisReport", "Verification Analysis Report", 1)]
        [InlineData("SendWeeklyCreditLineDataReport", "Weekly CreditLine Data Report", 1)]
        [InlineData("SendCustomerAgingByInvoiceDate", "Customer Summary Aging - by Invoice Date", 1)]
        [InlineData("SendZALVOLORReport", "JALRINEX BBC Extract", 1)]
        [InlineData("SendZALVOLORMonthlyReport", "JALRINEX BBC Extract - Monthly", 1)]
        [InlineData("SendZALVOLORDebtorReport", "Debtor Aging Top 100", 1)]
        public void BatchMailsItsWorkbooks(string batchName, string subject, int files)
        {
            // Each InlineData row pairs a batch name with the exact subject it mails under and the
            // number of workbooks it must attach.
            MimeMessage mail = RunBatch(batchName, subject);
            // The logo is an inline body part with content id myLogo, and the HTML body refers to
            // it through a cid: reference.
            Assert.Contains(mail.BodyParts.OfType<MimePart>(), p => p.ContentId == "myLogo");
            Assert.Contains("cid:myLogo", mail.HtmlBody);
            Dictionary<string, List<string[]>> books = Workbooks(mail);
            Assert.Equal(files, books.Count);
            // Each workbook's first row must have at least one non-empty cell, taken as its
            // header.
            Assert.All(books.Values, rows => Assert.NotEmpty(rows[0].Where(h => h.Length > 0)));
        }

        /// <summary>The four daily client workbooks, each file named for the report it holds.</summary>
        [Fact]
        public void ClientReportsMailEachWorkbookUnderItsOwnName()
        {
            MimeMessage mail = RunBatch("SendClientReports", "Daily Reports");
            // The count is of workbooks keyed by distinct attachment file names.
            Assert.Equal(4, Workbooks(mail).Count);
            // For each attachment whose name starts with ERS_, the first sheet is named from the
            // first seven characters of the file name plus Report, so a file "ERS_INV_x.xlsx" must
            // hold a sheet named "ERS_INVReport".
            foreach (MimePart part in mail.Attachments.OfType<MimePart>().Where(p => p.FileName.StartsWith("ERS_")))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    part.Content.DecodeTo(stream);
                    stream.Position = 0;
                    Assert.Equal(part.FileName.Substring(0, 7) + "Report", new XLWorkbook(stream).Worksheets.First().Name);
                }
            }
        }

        /// <summary>
        /// A statement customer with an e-mail contact and open invoices gets its statement PDF written and
        /// mailed to the contact; a statement customer without contacts is logged and gets none.
        /// </summary>
        [Fact]
        public void CustomerStatementsGoToTheContactsAndSkipACustomerWithoutContacts()
        {
            // The shared report data's customer gets an e-mail contact flagged IsEmail, with a
            // unique address so that the delivered mail can be found by it.
            ReportData d = ReportData.Get;
            string email = TestEnvironment.Unique("ap") + "@example.com";
            Assert.Equal(1, TestEnvironment.Get<IMasterCustomerContacts>().SaveContact(new MasterCustomerContactsModel
            {
                CustomerId = d.CustomerId, ContactName = "Accounts Payable", Email = email, IsEmail = true, CreatedBy = User
            }).Status);
            // A second customer is saved with no contacts at all; this is the one the batch must
            // log and skip.
            string customerName = TestEnvironment.Unique("Cust ");
            CustomerDetailModel customer = new CustomerDetailModel
            {
                CustomerName = customerName, Address1 = "1 Main Street", City = "Dallas", State = "TX", Zip = "75001",
                Phone = "214-" + new Random().Next(100, 999) + "-" + new Random().Next(1000, 9999), CreatedBy = User, IsActive = true
            };
            customer.CreditInsurance.CreatedBy = User;
            ResponseModel saved = TestEnvironment.Get<ICustomerDetail>().Save(customer);
            // The statement batch is invoked directly rather than through RunBatch, because its
            // mail goes to the contact address, not to the reports address.
            JALRINEX.Batch.Program.BatchProcesses["SendCustomerStatments"]();

            string statements = Path.Combine(TestEnvironment.Root, ".local", "files", "statements");
            // The statement is written under .local/files/statements as the customer name,
            // "_CustomerStatement_" and a suffix, and exactly one such file must exist for the
            // customer.
            string file = Directory.GetFiles(statements, d.CustomerName + "_CustomerStatement_*.pdf").Single();
            // TestEnvironment.MailsWith returns raw message text containing the contact address,
            // which is parsed back into a MIME message here.
            MimeMessage mail = MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(TestEnvironment.MailsWith(email).Single())));
            Assert.EndsWith(d.CustomerName, mail.Subject);
            MimePart attached = mail.Attachments.OfType<MimePart>().Single();
            Assert.Equal(Path.GetFileName(file), attached.FileName);
            MemoryStream pdf = new MemoryStream();
            attached.Content.DecodeTo(pdf);
            // The mailed attachment must match the file written to disk byte for byte.
            Assert.Equal(File.ReadAllBytes(file), pdf.ToArray());
            // The first page's content stream is read as ASCII. Each invoice number must appear as
            // a literal string shown with the PDF Tj text operator, so matching "(number)Tj" shows
            // that it was printed on the page.
            string page = System.Text.Encoding.ASCII.GetString(new iTextSharp.text.pdf.PdfReader(pdf.ToArray()).GetPageContent(1));
            Assert.All(new[] { d.InvoiceA, d.InvoiceB, d.InvoiceC }, invoice => Assert.Contains("(" + invoice + ")Tj", page));

            string log = File.ReadAllText(Path.Combine(TestEnvironment.Root, ".local", "files", "logs", "CustomerStatementLog.txt"));
            // The skipped customer is logged in CustomerStatementLog.txt with its name and Id, and
            // no statement file starting with its name may exist.
            Assert.Contains("No Customer Contacts to send Statments for Customer : " + customerName + " with CustomerId : " + saved.Id, log);
            Assert.Empty(Directory.GetFiles(statements, customerName + "*"));
        }

        /// <summary>A notification fills its template's placeholders (HTML-encoded) and goes to the address given.</summary>
        [Fact]
        public void EmailServiceFillsTheTemplatePlaceholders()
        {
            string userId = TestEnvironment.Unique("user");
            // An ExpandoObject carries the fields that the credentials template reads. The name
            // and password contain <, > and &, so HTML encoding can be seen in the body.
            dynamic user = new System.Dynamic.ExpandoObject();
            user.Email = "staff@jalrinex.local";
            user.RecipientsName = "Pat <Doe>";
            user.UserId = userId;
            user.Password = "S3cret&1";
            new EmailServices().SendUserCredentialsEmail(user);
            // The unique user id picks out this one message among everything delivered.
            string raw = TestEnvironment.MailsWith(userId).Single();
            MimeMessage mail = MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(raw)));
            Assert.Equal("Login Credentials", mail.Subject);
            Assert.Equal("staff@jalrinex.local", mail.To.Mailboxes.Single().Address);
            Assert.Contains("Pat &lt;Doe&gt;", mail.HtmlBody);
            Assert.Contains("S3cret&amp;1", mail.HtmlBody);
            // No "{{" may remain in the body, meaning every placeholder in the template was
            // replaced.
            Assert.DoesNotContain("{{", mail.HtmlBody);
        }

        /// <summary>A document saved from a data URL is read back, listed under its type, updated in place and deleted; bad base64 is refused.</summary>
        [Fact]
        public void DocumentStoreSavesListsReadsAndDeletes()
        {
            // A random owner keeps this document list apart from other documents of the same type.
            int owner = new Random().Next(100000, 900000);
            byte[] bytes = { 1, 2, 3, 250 };
            // The first save passes a data URL; the read-back below shows that only the base64
            // after the comma becomes the stored bytes.
            ResponseModel saved = TestEnvironment.Get<IDocument>().Save(new DocumentModel
            {
                DocumentTypeId = (int)GlobalEnums.DocumentType.ClientDocument, DocumentTypeValue = owner, Description = "contract",
                FileName = "contract.pdf", FileDataString = "data:application/pdf;base64," + Convert.ToBase64String(bytes), CreatedBy = User
            });
            Assert.Equal(1, saved.Status);
            DocumentLiteModel read = TestEnvironment.Get<IDocument>().GetDocumentbyId(saved.Id);
            Assert.Equal("contract.pdf", read.FileName);
            // The four bytes, 250 among them, come back unchanged, so the data is decoded as
            // binary rather than as text.
            Assert.Equal(bytes, read.FileData);
            Assert.Equal(new[] { saved.Id }, TestEnvironment.Get<IDocument>().GetDocumentList(owner, (int)GlobalEnums.DocumentType.ClientDocument).Select(d => d.Id).ToArray());
            // Saved again under its id, the document is updated in place, not added a second time.
            Assert.Equal("Document Updated!...", TestEnvironment.Get<IDocument>().Save(new DocumentModel
            {
                Id = saved.Id, DocumentTypeId = (int)GlobalEnums.DocumentType.ClientDocument, DocumentTypeValue = owner, Description = "contract",
                FileName = "contract-2.pdf", FileDataString = Convert.ToBase64String(bytes), CreatedBy = User
            }).Message);
            // The second save passed bare base64 without the data URL prefix and was accepted, and
            // the list still holds one document, now under the new file name.
            Assert.Equal(new[] { "contract-2.pdf" }, TestEnvironment.Get<IDocument>().GetDocumentList(owner, (int)GlobalEnums.DocumentType.ClientDocument).Select(d => d.FileName).ToArray());
            // Delete takes a list of Ids and the deleting user; afterwards the document is no
            // longer listed for its owner.
            TestEnvironment.Get<IDocument>().Delete(new DeleteBaseModel { Ids = new[] { saved.Id }, DeletedBy = User });
            Assert.Empty(TestEnvironment.Get<IDocument>().GetDocumentList(owner, (int)GlobalEnums.DocumentType.ClientDocument));
            // Text that is not base64 does not produce a refused ResponseModel: Save lets a
            // FormatException escape.
            Assert.Throws<FormatException>(() => TestEnvironment.Get<IDocument>().Save(new DocumentModel { FileName = "x", FileDataString = "not base64!", CreatedBy = User }));
        }

        /// <summary>A report is rendered from its .rdlc with the data set's rows; a report without its .rdlc writes nothing.</summary>
        [Fact]
        public void ReportGeneratorRendersTheDataAndSkipsAMissingReport()
        {
            string dir = Path.Combine(TestEnvironment.Root, ".local", "files", "reports");
            // The reports directory may not exist yet, so it is created before anything is written
            // there.
            Directory.CreateDirectory(dir);
            // A unique .xls path per call keeps this output apart from files already in the
            // directory.
            string file = Path.Combine(dir, TestEnvironment.Unique("rdlc") + ".xls");
            ReportExportModel model = new ReportExportModel
            {
                ReportName = "rptCustomerAging.rdlc", ReportType = "Excel", DataSetName = "dsCustomerAgingDataSet",
                ReportData = new List<MonthlyCustomerAgingReportListModel> { new MonthlyCustomerAgingReportListModel { CustomerName = "Acme", Balance = 12.5m } }
            };
            // The model names the .rdlc to render, the output format, and the data set name that
            // the rows are bound to.
            ReportGenerator.generateReportInPath(model, file);
            using (FileStream stream = File.OpenRead(file))
            using (XLWorkbook workbook = new XLWorkbook(stream))
            {
                // The sheet is named after the data set, with headers in row 1 and the single data
                // row in row 2: CustomerName "Acme" and Balance 12.5, stored as a number.
                IXLWorksheet sheet = workbook.Worksheet("dsCustomerAgingDataSet");
                Assert.Equal("CustomerName", sheet.Cell(1, 1).GetString());
                Assert.Equal("Acme", sheet.Cell(2, 1).GetString());
                Assert.Equal(12.5, sheet.Cell(2, 2).GetDouble());
            }
            string missing = Path.Combine(dir, TestEnvironment.Unique("rdlc") + ".xls");
            model.ReportName = "rptNoSuchReport.rdlc";
            // A report name with no .rdlc file produces no output file, and the call returns
            // without throwing.
            ReportGenerator.generateReportInPath(model, missing);
            Assert.False(File.Exists(missing));
        }
    }
}

namespace JALRINEX.Tests
{
    /// <summary>
    /// Report figures read against their inputs: a client (credit line 180,000, advance rate
    /// 80 %) with an assignment approved today of invoices A 1,000, B 3,200, C 1,000 and D 5,000 (ineligible); a funding of
    /// 1,000 with a 25 wire fee; an over-advance fee of 40 (loan adjustment); 950 received on C (a cash discount of 50);
    /// B charged back and approved. Open AR 6,000 (eligible 1,000), funds employed 1,000 + 25 + 40 - 950 = 115.
    /// </summary>
    public class ReportFiguresTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the costly scenario is built once by the
        /// private constructor behind this Lazy, and every instance copies its client name and Id
        /// from it.
        /// </summary>
        private static readonly Lazy<ReportFiguresTests> Shared = new Lazy<ReportFiguresTests>(() => new ReportFiguresTests(0));
        private readonly string ClientName;
        private readonly int ClientId;

        public ReportFiguresTests()
        {
            // The first read of Shared.Value runs the whole setup; later instances reuse its
            // result.
            ClientName = Shared.Value.ClientName;
            ClientId = Shared.Value.ClientId;
        }

        /// <summary>
        /// The unused int only sets this constructor apart from the public parameterless one that
        /// xUnit calls.
        /// </summary>
        private ReportFiguresTests(int unused)
        {
            ClientName = TestEnvironment.Unique("FigClient");
            // The client code is "FIG", then the last five characters of the name upper-cased,
            // then "-1"; the credit limit is 180,000.
            ClientId = TestEnvironment.NewClient(ClientName, "FIG" + ClientName.Substring(ClientName.Length - 5).ToUpper() + "-1", true, creditLimit: 180000m);
            // The client's master loan and an approving user are needed by the funding and
            // maintenance steps below.
            int masterLoan = TestEnvironment.MasterLoanId(ClientId), approver = TestEnvironment.NewUser().Id;
            int customerId = CashParticipantTests.CreateCustomer(ClientId);

            // The assignment's totals come from the four invoices: 1,000 + 3,200 + 1,000 + 5,000 =
            // 10,200 in all, and 5,200 for the first three, which are the eligible ones.
            int assignmentId = TestEnvironment.Get<IAssignment>().SubmitAssignment(new AssignmentModel
            {
                ClientId = ClientId, AssignmentNumber = TestEnvironment.Unique("A"), AssignmentDate = DateTimeOffset.Now.Date,
                WorkflowRuleId = (int)GlobalEnums.WorkFlowRule.AssignmentPendingReview, TotalAmount = 10200m, InvoiceSum = 10200m, EligibleSum = 5200m,
                CreatedBy = 1, AssignmentDocumentList = new List<DocumentGridModel>()
            }).Id;
            // Invoices are inserted in the order A, B, C, D, with IsEligible false only for index
            // 3, D. The array keeps their Ids, so B is invoices[1] and C is invoices[2].
            int[] invoices = new[] { 1000m, 3200m, 1000m, 5000m }.Select((amount, i) => TestEnvironment.Get<IInvoice>().InsertInvoice(new InvoiceModel
            {
                ClientId = ClientId, AssignmentId = assignmentId, CustomerId = customerId, DocumentType = (int)GlobalEnums.AssignmentDocType.I,
                InvoiceNo = TestEnvironment.Unique("INV"), InvoiceDate = DateTimeOffset.Now.Date.AddDays(-10), DueDate = DateTimeOffset.Now.Date.AddDays(20),
                IsEligible = i < 3, InvoiceAmount = amount, GrossAmount = amount, DiscountAmount = 0m, CreatedBy = 1
            }).Id).ToArray();
            // Two different users approve the assignment in turn, and each action must return
            // Status 1.
            foreach (int user in new[] { approver, TestEnvironment.NewUser().Id })
            {
                ResponseModel act = TestEnvironment.Get<IAssignment>().SubmitApproverActionForAssignment(new AssignmentApproverActionModel { AssignmentId = assignmentId, Flag = "Approved", ActionBy = user });
                Assert.True(act.Status == 1, "assignment " + act.Message);
            }

            // A funding of 1,000 is requested against the master loan and then approved in two
            // steps: ApproveFundingI first, then FundingApprovalII with the amount funded and
            // reference W1.
            int fundingId = AssignmentFundingTests.RequestFunding(ClientId, masterLoan, 1000m);
            int overAdvanceFee;
            using (var db = new JALRINEXEntities())
            {
                // The over-advance fee type is looked up by its name to get the Id used in the
                // loan adjustment.
                overAdvanceFee = db.Set<FeeType>().Single(x => x.FeeTypeName == "Over Advance Fee").Id;
            }
            TestEnvironment.Get<IClientFunding>().ApproveFundingI(new ApprovalModel { Ids = new[] { fundingId }, CreatedBy = approver });
            Assert.Equal(1, TestEnvironment.Get<IClientFunding>().FundingApprovalII(new[] { new ClientFundingApprovalIIModel { Id = fundingId, AmountFunded = 1000m, FundDate = DateTimeOffset.Now.Date, ReferenceNo = "W1", CreatedBy = approver } }).Status);
            // Maintain posts a loan adjustment that charges a 40 fee of that type.
            AssignmentFundingTests.Maintain(ClientId, masterLoan, GlobalEnums.ClientMaintenanceType.LoanAdjustment, 1, m => m.LoanAdjustment = new ClientLoanAdjustMentModel
            {
                AdjustmentTypeId = (int)GlobalEnums.AdjustmentType.FeeAdjustment, FeeTypeId = overAdvanceFee, LoanAdjustmentAmount = 40m, Notes = "over advance"
            });
            // The cash application records a 950 check paid against C's 1,000, with a small PDF
            // attached as a data URL.
            AssignmentFundingTests.Maintain(ClientId, masterLoan, GlobalEnums.ClientMaintenanceType.CashApplication, 1, m => m.ClientCash = new ClientCashModel
            {
                ClientId = ClientId, CustomerId = customerId, CheckNo = TestEnvironment.Unique("CHK"), CheckAmount = 950m, ReceivedFrom = 2,
                DocumentList = new List<DocumentGridModel> { new DocumentGridModel { FileName = "check.pdf", FileData = "data:application/pdf;base64,JVBERg==" } },
                InvoiceList = new List<ClientCashInvoiceModel> { new ClientCashInvoiceModel { Id = invoices[2], InvoiceAmount = 1000m, PaidAmount = 950m } }
            });

            // A fresh charge-back code is created, and its Id is read back from the list.
            string code = TestEnvironment.Unique("CB");
            TestEnvironment.Get<IChargeBackCode>().Save(new ChargeBackCodeModel { ChargeBackCode = code, IsActive = true, CreatedBy = 1 });
            int codeId = TestEnvironment.Get<IChargeBackCode>().GetChargeBackCodeList().Single(x => x.ChargeBackCode == code).Id;
            // The dilutive charge-back takes B's 3,200 back from the customer.
            AssignmentFundingTests.Maintain(ClientId, masterLoan, GlobalEnums.ClientMaintenanceType.ChargeBackDilutive, 1, m => m.ClientChargeBack = new ClientChargeBackModel
            {
                ClientId = ClientId, CustomerId = customerId, ChargeBackCodeId = codeId, Notes = "disputed",
                ChargeBackInvoiceList = new[] { new ClientCashInvoiceModel { Id = invoices[1], CustomerId = customerId, InvoiceAmount = 3200m } }
            });
            // The pending phase-1 approval for B is found by its invoice Id among entries that
            // carry a client name.
            ChargeBackApprovalOverallListModel pending = TestEnvironment.Get<IApproval>().GetChargeBackApprovalOverallList((int)GlobalEnums.WorkFlowRule.ClientChargeBackPhase1).Single(x => x.ClientName != null && x.InvoiceId == invoices[1]);
            // Approving that entry completes the charge-back; on failure, the assertion shows the
            // response message.
            ResponseModel approved = TestEnvironment.Get<IApproval>().AppOrDelClientChargeBacks(new ChargeBackApproveDeleteModel
            {
                selectedChargeBacks = new List<ChargeBackApprovalSelectedListModel> { new ChargeBackApprovalSelectedListModel { Id = pending.Id, InvoiceId = invoices[1], CurrentWorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.ClientChargeBackPhase1 } },
                UserId = approver, IsActive = true, IsApproved = true
            });
            Assert.True(approved.Status == 1, approved.Message);
        }

        /// <summary>
        /// The default prefix matches every file name, so Single then requires the mail to carry
        /// exactly one workbook; a given prefix chooses among several.
        /// </summary>
        private List<string[]> Sheet(string batchName, string subject, string fileName = "")
        {
            return ReportBatchTests.Workbooks(ReportBatchTests.RunBatch(batchName, subject)).Single(b => b.Key.StartsWith(fileName)).Value;
        }

        [Fact]
        public void FeesLandInTheirColumnsAndEachPostingIsLabelledAsItIsStored()
        {
            // The period runs from today's midnight to now, covering the postings the setup made
            // today.
            var period = new TransactionSummarySearchModel { ClientId = ClientId, StartDate = DateTimeOffset.Now.Date, EndDate = DateTimeOffset.Now };
            TransactionSummaryListModel summary = TestEnvironment.Get<ITransactionReport>().GetTransactionSummaryReport(period).Single();
            // In order: the 25 wire fee, the 40 over-advance fee, nothing under other
            // miscellaneous, 1,000 advanced and 950 collected.
            Assert.Equal(new[] { 25m, 40m, 0m, 1000m, 950m }, new[] { summary.ACHorWireFees, summary.OverAdvanceFees, summary.OtherMiscellaneous, summary.ClientAdvances, summary.CollectedAmount });

            ResultModel client = (ResultModel)TestEnvironment.Get<ITransactionReport>().GetClientTransactionSummary(
                new ClientTransactionSummarySearchModel { ClientId = ClientId, StartDate = DateTimeOffset.Now.Date, EndDate = DateTimeOffset.Now }).Data;
            // The result's Datas dictionary holds the summary list and the client's detail list
            // under the keys shown.
            ClientTransactionSummaryListModel parent = client.Datas["TransactionSummaryList"].Cast<ClientTransactionSummaryListModel>().Single();
            // The parent row repeats both fees and shows the assignment total of 10,200.
            Assert.Equal(new[] { 25m, 40m, 10200m }, new[] { parent.ACHorWireFees, parent.OverAdvanceFees, parent.Assignment });
            Assert.Single(client.Datas["ClientTransactionSummaryList"]);

            List<TransactionListModel> rows = TestEnvironment.Get<ITransactionReport>().GetTransactionReportList(new TransactionFilterModel { ClientId = ClientId }).ToList();
            // The loan adjustment row names the fee type and the adjustment type as stored, and
            // the funding row is labelled Wire.
            TransactionListModel adjustment = rows.Single(x => x.TransactionTypeId == (int)GlobalEnums.TransactionType.LoanAdjustment);
            Assert.Equal(new[] { "Over Advance Fee", "FeeAdjustment" }, new[] { adjustment.FeeType, adjustment.SubType });
            Assert.Equal("Wire", rows.Single(x => x.TransactionTypeId == (int)GlobalEnums.TransactionType.ClientFunding).FeeType);
        }

        [Fact]
        public void TheChargedBackInvoiceLeavesTheAgingAndTheBBCRollForwardBalances()
        {
            List<string[]> aging = Sheet("SendMonthlyARandCustomerAgingReport", "Monthly Aging Reports", "MonthlyARAgingReport");
            // The aging balance counts D despite it being ineligible, so it is the full open AR
            // rather than the eligible 1,000.
            Assert.Equal(6000m, ReportBatchTests.Amount(aging, aging.Single(r => r.Contains(ClientName)), "Balance"));

            // CheckSumAR (T) = G + H + I - J - L - M + N + O - P + Q - S: 0 + 10,200 purchased - 1,000 paid (950 and the
            // 50 discount) - 3,200 charged back - 6,000 after = 0; the short-pay client (ReportData.Cash, rule 95 %, 900
            // paid on 1,000): 1,100 purchased (with the 100 remainder) - 900 paid - 100 short - 100 after = 0.
            string shortPayClient = ReportData.Cash.ClientName;
            // The BBC extract's columns are read by header name, and each client's row is found by
            // its name appearing in any cell.
            List<string[]> bbc = Sheet("SendZALVOLORReport", "JALRINEX BBC Extract");
            string[] row = bbc.Single(r => r.Contains(ClientName)), shortPay = bbc.Single(r => r.Contains(shortPayClient));
            string[] columns = { "NetPurchases", "NetCollectionsDaily", "chargebackDaily", "shortpays", "GrossARAF", "CheckSumAR" };
            Assert.Equal(new[] { 10200m, 1000m, -3200m, 0m, 6000m, 0m }, columns.Select(c => ReportBatchTests.Amount(bbc, row, c)));
            Assert.Equal(new[] { 1100m, 900m, 0m, 100m, 100m, 0m }, columns.Select(c => ReportBatchTests.Amount(bbc, shortPay, c)));
            // The repository's own CheckSumAR, read without going through the spreadsheet, agrees
            // at 0.
            Assert.Equal(0m, new JALRINEX.Repository.ZALVOLORReportRepository().GetZALVOLORReport().Single(x => x.ClientName == ClientName).CheckSumAR);
        }

        [Fact]
        public void LoanBalanceComparisonListsTheClientsMasterLoan()
        {
            List<string[]> rows = Sheet("SendMonthlyLoanBalanceComparisonReport", "Monthly Loan Balance Comparison Report");
            // The client's master loan gives exactly one row in the comparison.
            Assert.Single(rows, r => r.Contains(ClientName));
        }

        [Fact]
        public void AvailabilityIsTheLesserOfTheLineAndTheBorrowingBaseLessFundsEmployed()
        {
            // The compared columns are the headers at positions 1, 2, 3, 4 and 8 of the header
            // row, read from the row containing the client's name.
            List<string[]> rows = Sheet("SendWeeklyCreditLineDataReport", "Weekly CreditLine Data Report");
            // B: line 180,000, C: 1,000 eligible x 80 % = 800, D: 115 funds employed, E: 5,000 ineligible; I = MIN(B, C) - D = 685
            Assert.Equal(new[] { 180000m, 800m, 115m, 5000m, 685m }, new[] { 1, 2, 3, 4, 8 }.Select(i => ReportBatchTests.Amount(rows, rows.Single(r => r.Contains(ClientName)), rows[0][i])));
        }
    }
}
