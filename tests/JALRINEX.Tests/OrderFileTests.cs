/*
 * Checks order submission, the order lists and the batch jobs that trade fixed-width and CSV files
 * with the partner, by looking at both the stored rows and the files written. The helpers create a
 * client, a customer with an optional client link, orders and invoices through the same business
 * services the screens use. A typical fact writes an input file into a remote folder under Sftp
 * and runs a batch by name from JALRINEX.Batch.Program.BatchProcesses. It deletes that file in a
 * finally block, then reads the results through a fresh JALRINEXEntities context. The tests share
 * one database and set of folders, so they mostly find their own rows and files by names from
 * TestEnvironment.Unique.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Business.Batch_Process;
using JALRINEX.Common;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>
    /// Orders, the IXRERIA/AXIM files and their batches. The partner's SFTP
    /// folders are .local/sftp/{inbox,outbox,aximoutbox}; the tests put the files there.
    /// </summary>
    public class OrderFileTests
    {
        /// <summary>
        /// Computed once, when the class is first used. PutRemote and the upload assertions build
        /// their paths under it, so these folders must already exist when a test writes to them.
        /// </summary>
        private static readonly string Sftp = Path.Combine(TestEnvironment.Root, ".local", "sftp");

        /// <summary>
        /// Returns the new client's id and hands back its client number through clientNo.
        /// </summary>
        private static int NewClient(out string clientNo)
        {
            string name = TestEnvironment.Unique("Client");
            // The last eight characters, upper-cased, become the client number. DecisionLine and
            // the order-file assertions split it into two four-character halves, so the unique
            // name must be at least eight characters long, or Substring throws.
            clientNo = name.Substring(name.Length - 8).ToUpper();
            return TestEnvironment.NewClient(name, clientNo, false);
        }

        /// <summary>A new customer, linked to the client (with a refactor client limit) when one is given.</summary>
        private static CustomerDetail NewCustomer(int clientId = 0, int lineType = 0)
        {
            // The phone number is randomised so that customers saved in quick succession do not
            // share one.
            var model = new CustomerDetailModel
            {
                CustomerName = TestEnvironment.Unique("Cust "), Address1 = "1 Main Street", City = "Dallas", State = "TX",
                Zip = "75001", Phone = "214-" + new Random().Next(100, 999) + "-" + new Random().Next(1000, 9999), CreatedBy = 1, IsActive = true
            };
            model.CreditInsurance.CreatedBy = 1;
            // With lineType 0 the approved limit stays null, so the customer has no credit line. A
            // positive line type, such as the Y21 code, gives a 10000 approved limit.
            model.CreditInsurance.LineType = lineType;
            model.CreditInsurance.ApprovedLimit = lineType > 0 ? 10000m : (decimal?)null;
            ResponseModel saved = TestEnvironment.Get<ICustomerDetail>().Save(model);
            // The service's message is passed as the assertion message, so a refused save shows
            // why it failed.
            Assert.True(saved.Status == 1, saved.Message);
            if (clientId > 0)
            {
                var rel = new CustomerClientRelationshipModel { ClientId = clientId, CustomerId = saved.Id.ToString(), CreatedBy = 1, IsActive = true };
                // This 5000 is the client limit that the Y-line test counts approved orders
                // against.
                rel.RefactoredCreditInsurance.RefactorClientLimit = 5000m;
                ResponseModel linked = TestEnvironment.Get<ICustomerClientRelationship>().SaveCustClientRelationship(rel);
                Assert.True(linked.Status == 1, linked.Message);
            }
            // Reads the saved row back through a new context, so the caller sees stored values
            // such as CustomerNo and not the model that was sent.
            using (var db = new JALRINEXEntities())
            {
                return db.Set<CustomerDetail>().Single(x => x.Id == saved.Id);
            }
        }

        /// <summary>A client order submitted as the client screen does; returns the stored order.</summary>
        private static Order SubmitOrder(int clientId, int customerId, decimal amount, string po)
        {
            // Sends the order the way the client screen does, with CustomerType 0, a ship date
            // five days ahead and a cancel date 35 days ahead.
            ResponseModel r = TestEnvironment.Get<IClientOrder>().Save(new ClientOrderDetailModel
            {
                ClientId = clientId, CustomerId = customerId, CustomerType = 0, PONumber = po, ClientLogNo = "LOG-" + po,
                OrderAmount = amount, TermsId = 0, ShipDate = DateTimeOffset.Now.Date.AddDays(5),
                CancelDate = DateTimeOffset.Now.Date.AddDays(35), CreatedBy = 1
            });
            Assert.Equal(1, r.Status);
            // The order is found by client and PO number, so each PO must be unique within the
            // client; otherwise Single throws. Callers pass TestEnvironment.Unique values.
            return Db(db => db.Set<Order>().Single(x => x.ClientId == clientId && x.PONumber == po));
        }

        /// <summary>An open invoice of the customer under a new assignment of the client.</summary>
        private static void NewInvoice(int clientId, int customerId, string invoiceNo, decimal amount, int daysPastDue)
        {
            // Each invoice gets an assignment of its own with a unique number, so invoices never
            // share an assignment across tests.
            ResponseModel a = TestEnvironment.Get<IAssignment>().SubmitAssignment(new AssignmentModel
            {
                ClientId = clientId, AssignmentNumber = TestEnvironment.Unique("A"), AssignmentDate = DateTimeOffset.Now.Date,
                CreatedBy = 1, AssignmentDocumentList = new List<DocumentGridModel>()
            });
            Assert.Equal(1, a.Status);
            // The due date is daysPastDue days ago, and the invoice date is 30 days before that.
            // For example, daysPastDue 20 gives a due date 20 days ago and an invoice dated 50
            // days ago. A negative value such as -10 puts the due date 10 days ahead and the
            // invoice date 20 days back.
            ResponseModel i = TestEnvironment.Get<IInvoice>().InsertInvoice(new InvoiceModel
            {
                ClientId = clientId, AssignmentId = a.Id, CustomerId = customerId, InvoiceNo = invoiceNo, DocumentType = 1,
                InvoiceDate = DateTimeOffset.Now.Date.AddDays(-30 - daysPastDue), DueDate = DateTimeOffset.Now.Date.AddDays(-daysPastDue),
                PONumber = "PO-" + invoiceNo, IsEligible = true, GrossAmount = amount, InvoiceAmount = amount, DiscountAmount = 0m,
                CreatedBy = 1
            });
            Assert.True(i.Status == 1, i.Message);
        }

        /// <summary>
        /// Opens a context, runs the delegate and disposes the context. Callers use it for single
        /// reads, and also for edits that return SaveChanges' count as T.
        /// </summary>
        private static T Db<T>(Func<JALRINEXEntities, T> read)
        {
            using (var db = new JALRINEXEntities())
            {
                return read(db);
            }
        }

        /// <summary>A fixed-width line of the given length with each value written at its offset.</summary>
        private static string Line(int length, params object[] offsetsAndValues)
        {
            // Starting from spaces leaves every position no pair writes to blank.
            char[] line = new string(' ', length).ToCharArray();
            // The arguments come in offset/value pairs. An odd count reads past the end, and a
            // value that runs beyond length makes CopyTo throw. For example, Line(8, 2, "AB")
            // gives "  AB    ".
            for (int i = 0; i < offsetsAndValues.Length; i += 2)
            {
                string value = (string)offsetsAndValues[i + 1];
                value.CopyTo(0, line, (int)offsetsAndValues[i], value.Length);
            }
            return new string(line);
        }

        private static string PutRemote(string folder, string name, params string[] lines)
        {
            string path = Path.Combine(Sftp, folder, name);
            // WriteAllLines replaces any file of that name and ends every line with a newline. A
            // single string that already holds several lines is written as it is, with one newline
            // after it.
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>A credit decision detail line (the layout GetOrderDecision reads).</summary>
        private static string DecisionLine(string clientNo, string decisionNo, string ixreriaCustomerNo, string clientCustomerNo, string approved, string action, string reason)
        {
            // A 170-character detail line. The client number goes in as two four-character halves
            // at offsets 2 and 6, and the decision number is padded to 12 at offset 69. The
            // caller's approved amount, action and reason go at 109, 117 and 119; every other
            // field is fixed.
            return Line(170, 0, "01", 2, clientNo.Substring(0, 4), 6, clientNo.Substring(4, 4), 17, ixreriaCustomerNo, 24, clientCustomerNo,
                39, "DECIDED CUSTOMER", 69, decisionNo.PadRight(12), 91, "REF0000001", 101, "00001500", 109, approved, 117, action,
                119, reason, 121, "        ", 129, "031524", 135, "032024", 141, "041924", 147, "030", 150, "000025000", 159, "1", 160, "007");
        }

        private static string CreditLineFile(string clientCustomerNo, string amount, string withdrawn, int count, params string[] more)
        {
            // The header is 53 characters wide and carries count as seven digits at offset 46; for
            // example, 2 becomes "0000002". A 177-character detail line for the given customer
            // follows, with the amount at 157 and the withdrawn flag at 166.
            var lines = new List<string> { Line(53, 0, "G001", 6, "0324", 11, "82", 46, count.ToString("0000000")) };
            lines.Add(Line(177, 0, "G001", 13, "C001", 17, "7654321", 24, clientCustomerNo, 39, "LINE CUSTOMER", 69, "1 MAIN STREET",
                129, "DALLAS", 146, "TX", 148, "75001", 157, amount, 166, withdrawn, 168, "000001000"));
            lines.AddRange(more);
            // The lines are joined with no trailing newline. PutRemote adds one, which is why the
            // FTP check trims the end of the copied file before comparing.
            return string.Join(Environment.NewLine, lines);
        }

        [Fact]
        public void ClientOrderSubmitsAPendingOrderForIXRERIAWithADecisionNumber()
        {
            string clientNo;
            // NewClient's second argument is only written into clientNo, so it is declared first.
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer(clientId);
            Order order = SubmitOrder(clientId, customer.Id, 1500m, TestEnvironment.Unique("PO"));
            Assert.Equal(1500m, order.OrderAmount);
            Assert.Equal((int)GlobalEnums.ReasonCode.PENDING, order.ReasonCodeId);
            Assert.Equal((int)GlobalEnums.OrderSentToIXRERIA.SendToIXRERIA, order.OrdSentToIXRERIA);
            // A new order is pending and queued for sending, and its decision number takes the
            // form two digits, dash, four, dash, four.
            Assert.Matches(@"^\d\d-\d{4}-\d{4}$", order.JALRINEXDecisionNo);

            // Past 9999 the counter keeps all its digits: an order and then a limit change get "-10000" and "-10001".
            string day = DateTimeOffset.Now.ToString("yy-MMdd-");
            // Gives today's order the decision number ending in 9999, so the next number handed
            // out follows from it.
            Db(db => { db.Set<Order>().Single(x => x.Id == order.Id).JALRINEXDecisionNo = day + "9999"; return db.SaveChanges(); });
            try
            {
                Assert.Equal(day + "10000", SubmitOrder(clientId, customer.Id, 100m, TestEnvironment.Unique("PO")).JALRINEXDecisionNo);
                string po = TestEnvironment.Unique("PO");
                // This save uses CustomerType 1 with no log number or dates, and it still draws
                // from the same daily counter as the order before it.
                Assert.Equal(1, TestEnvironment.Get<IClientOrder>().Save(new ClientOrderDetailModel { ClientId = clientId, CustomerId = customer.Id, CustomerType = 1, PONumber = po, OrderAmount = 100m, CreatedBy = 1 }).Status);
                Assert.Equal(day + "10001", Db(db => db.Set<Order>().Single(x => x.PONumber == po)).JALRINEXDecisionNo);
            }
            finally
            {
                // The other tests' orders of today number on from four digits again.
                Db(db => { db.Set<Order>().Where(x => x.ClientId == clientId).ToList().ForEach(x => x.OrderDate = x.OrderDate.Value.AddDays(-1)); return db.SaveChanges(); });
            }
        }

        [Fact]
        public void AYLineOrderIsApprovedOnlyWhileTheApprovedOrdersStayUnderTheClientLimit()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            // The customer has a Y21 credit line, so orders within the client limit are approved
            // as soon as they are submitted.
            CustomerDetail customer = NewCustomer(clientId, (int)GlobalEnums.CreditCode.Y21);
            // Client limit 5000: 3000 fits; 2500 more on top of the approved 3000 does not.
            Order first = SubmitOrder(clientId, customer.Id, 3000m, TestEnvironment.Unique("PO"));
            Order second = SubmitOrder(clientId, customer.Id, 2500m, TestEnvironment.Unique("PO"));
            Assert.Equal((int)GlobalEnums.ReasonCode.SUCCESSFUL, first.ReasonCodeId);
            Assert.Equal(3000m, first.ApprovedAmount);
            Assert.Equal((int)GlobalEnums.ReasonCode.PENDING, second.ReasonCodeId);
            Assert.Null(second.ApprovedAmount);
            // What the client limit leaves after the approved 3000 (no AR yet): 5000 - 3000.
            int linkId = Db(db => db.Set<CustomerClientRelationship>().Single(x => x.ClientId == clientId && x.CustomerId == customer.Id).Id);
            Assert.Equal(2000m, Db(db => db.Set<CustomerClientCreditInsurance>().Single(x => x.CustomerClientId == linkId).RemainingClientLimit));
        }

        [Fact]
        public void OrderListsMoveAnApprovedOrderFromPendingToHistoryAndFilter()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer(clientId);
            string po = TestEnvironment.Unique("PO");
            Order order = SubmitOrder(clientId, customer.Id, 2500m, po);
            // A second, smaller order stays pending, so the lists hold one row of each kind after
            // the update.
            SubmitOrder(clientId, customer.Id, 900m, TestEnvironment.Unique("PO"));

            // Filtering by PO number narrows the pending list to the first order only.
            OrderPendingListModel pending = TestEnvironment.Get<IOrderList>().getOrderPendingFilteredList(new OrderSearchModel { ClientId = clientId, PONumber = po }).Single();
            Assert.Equal(order.Id, pending.Id);
            Assert.Equal("Pending", pending.StatusName);
            Assert.Equal(2500m, pending.RequestedAmount);

            // Marking the order SUCCESSFUL with an approved amount moves it out of the pending
            // list.
            TestEnvironment.Get<IOrderList>().updateOrderPendingList(new OrderPendingUpdateModel
            {
                ModifiedBy = 1,
                OrderList = new List<UpdateOrderReason> { new UpdateOrderReason { OrderId = order.Id, ReasonId = (int)GlobalEnums.ReasonCode.SUCCESSFUL, ApprovedAmount = 2000m } }
            });

            // Only the 900 order is left pending for this client.
            Assert.Single(TestEnvironment.Get<IOrderList>().getOrderPendingFilteredList(new OrderSearchModel { ClientId = clientId }));
            OrderHistoryListModel history = TestEnvironment.Get<IOrderList>().getOrderHistoryFilteredList(new OrderSearchModel { ClientId = clientId }).Single();
            Assert.Equal(order.Id, history.Id);
            Assert.Equal("Approved", history.StatusName);
            Assert.Equal("SUCCESSFUL", history.Code);
            // The order asked for 2500 and was approved for 2000, so a filter starting at 3000
            // returns nothing either way.
            Assert.Empty(TestEnvironment.Get<IOrderList>().getOrderHistoryFilteredList(new OrderSearchModel { ClientId = clientId, FromAmount = 3000m }));
        }

        [Fact]
        public void BatchOrderTransmissionListsAndReturnsTheSentOrderFile()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer(clientId);
            Order order = SubmitOrder(clientId, customer.Id, 1200m, TestEnvironment.Unique("PO"));
            // Looks the batch up by name and invokes the delegate it holds, running the job inside
            // the test.
            JALRINEX.Batch.Program.BatchProcesses["SendOrderToIXRERIA"]();

            // The batch list spans every test's files, so this test's file is picked out by
            // reading each stored file for the unique customer name. Single fails if that name
            // appears in more than one file.
            BatchOrderTransmissionModel file = TestEnvironment.Get<IBatchOrderTransmission>().GetBatchOrderList()
                .Single(x => File.ReadAllText(Path.Combine(TestEnvironment.Root, ".local/files/orders", x.FileName)).Contains(customer.CustomerName));
            Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), file.FileDate);
            // The file is fetched by name and must contain the order's decision number.
            DocumentLiteModel doc = TestEnvironment.Get<IBatchOrderTransmission>().GetBatchOrderFileByName(file.FileName);
            Assert.Contains(order.JALRINEXDecisionNo, System.Text.Encoding.UTF8.GetString(doc.FileData));
            // A name that climbs out of the files folder is refused with
            // UnauthorizedAccessException rather than read.
            Assert.Throws<UnauthorizedAccessException>(() => TestEnvironment.Get<IBatchOrderTransmission>().GetBatchOrderFileByName("../../../JALRINEX.sln"));
        }

        [Fact]
        public void CreditDecisionUpdateListsAndReturnsTheImportedDecisionFile()
        {
            string name = TestEnvironment.Unique("T46_CREDITDECISION_") + ".txt";
            // The file holds a single line and no detail lines, so the test checks only that the
            // import lists the file and returns its bytes.
            string remote = PutRemote("outbox", name, "99G001" + new string('9', 18) + "00000" + "000000000");
            try
            {
                JALRINEX.Batch.Program.BatchProcesses["GetOrderDecision"]();
            }
            finally
            {
                // Deleted in finally so a failing batch does not leave the file for the next
                // import to pick up.
                File.Delete(remote);
            }
            Assert.Contains(TestEnvironment.Get<ICreditDecisionUpdate>().GetCreditDecisionUpdateList(), x => x.FileName == name);
            DocumentLiteModel doc = TestEnvironment.Get<ICreditDecisionUpdate>().GetCreditDecisionUpdateFileByName(name);
            Assert.StartsWith("99G001", System.Text.Encoding.UTF8.GetString(doc.FileData));
            // As with order files, a path outside the stored folder is refused.
            Assert.Throws<UnauthorizedAccessException>(() => TestEnvironment.Get<ICreditDecisionUpdate>().GetCreditDecisionUpdateFileByName("../../../JALRINEX.sln"));
        }

        [Fact]
        public void RefactorMaintenancePullsTheCreditLineFileAndListsTheChanges()
        {
            // The customer has no client link and no line type, so no credit line exists before
            // the file arrives.
            CustomerDetail customer = NewCustomer();
            string remote = PutRemote("outbox", "CREDITLINE", CreditLineFile(customer.CustomerNo, "000012000", " ", 1));
            ResponseModel pulled;
            try
            {
                // Copies the outbox file into the local folder and returns the id of the batch it
                // records.
                pulled = TestEnvironment.Get<IRefactorMaintenance>().CopyFileFromSFTP(new BatchProcessModel { StartedBy = 1 });
            }
            finally
            {
                File.Delete(remote);
            }
            Assert.Equal((int)ResponseStatus.Success, pulled.Status);
            BatchProcess batch = Db(db => db.Set<BatchProcess>().Single(x => x.Id == pulled.Id));
            Assert.Equal((int)GlobalEnums.BatchType.CreditLineChanges, batch.BatchTypeId);
            Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, ".local/files/local", batch.FileName)));

            // The update runs directly on the business class instead of through the batch name, so
            // it works on the batch pulled above.
            new GetCreditLineUpdate().UpdateCreditLineChanges();
            IXRERIACreditLineChangesModel change = TestEnvironment.Get<IRefactorMaintenance>()
                .GetIXRERIACreditLineChanges(new IXRERIACreditLineChangesModel { CustomerId = customer.Id.ToString(), CustomerNo = "null" }).Single();
            Assert.Equal(12000m, change.NewLineAmount);
            // Old amount is null because the customer was created without an approved limit; the
            // new 12000 comes from the "000012000" field.
            Assert.Null(change.OldLineAmount);
            Assert.Equal("Updated", change.Status);
            Assert.Equal(customer.CustomerNo, change.JALRINEXCustomerNo);

            // No file in the outbox: nothing is pulled and no batch is started.
            ResponseModel none = TestEnvironment.Get<IRefactorMaintenance>().CopyFileFromSFTP(new BatchProcessModel { StartedBy = 1 });
            Assert.Equal((int)ResponseStatus.Failure, none.Status);
            Assert.Equal(0, none.Id);

            // The FTP copy takes the same file from the outbox over FTP into the local folder and records its batch.
            string line = CreditLineFile(customer.CustomerNo, "000013000", " ", 1);
            remote = PutRemote("outbox", "CREDITLINE", line);
            try
            {
                pulled = TestEnvironment.Get<IRefactorMaintenance>().CopyFileFromFTP(new BatchProcessModel { StartedBy = 1 });
            }
            finally
            {
                File.Delete(remote);
            }
            Assert.Equal("CREDITLINE", Db(db => db.Set<BatchProcess>().Single(x => x.Id == pulled.Id)).FileName);
            // The copy keeps the content unchanged, apart from the trailing newline PutRemote
            // adds, which TrimEnd removes.
            Assert.Equal(line, File.ReadAllText(Path.Combine(TestEnvironment.Root, ".local/files/local/CREDITLINE")).TrimEnd());
            new GetCreditLineUpdate().UpdateCreditLineChanges();
            Assert.Contains(TestEnvironment.Get<IRefactorMaintenance>().GetIXRERIACreditLineChanges(new IXRERIACreditLineChangesModel { CustomerId = customer.Id.ToString(), CustomerNo = "null" }), x => x.NewLineAmount == 13000m);

            // A user granted the six IXRERIA maintenance screens (menu 36) is offered the type of each.
            int staff = TestEnvironment.NewUser().Id;
            // Enumerable.Range(248, 6) grants the six ids 248 to 253, converted to long.
            TestEnvironment.Get<IScreenAccess>().SetScreenAccess(Enumerable.Range(248, 6).Select(x => (long)x).ToList(), staff);
            Assert.Equal(6, TestEnvironment.Get<IRefactorMaintenance>().GetLookupForRefactorMaintenanceType(staff).Count());
        }

        [Fact]
        public void CITAximReportListsAndReturnsTheStoredAgingFile()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer();
            string invoiceNo = TestEnvironment.Unique("INV");
            NewInvoice(clientId, customer.Id, invoiceNo, 800m, 5);
            // The aging batch stores its CSV as a report entry, which the list below reads.
            JALRINEX.Batch.Program.BatchProcesses["SendAgingToAXIM"]();

            // Takes the first entry the Axim list returns and expects it to be today's file.
            IxreriaAximListModel stored = TestEnvironment.Get<ICITAximReport>().GetAximReportList(new IxreriaAximReportSearchModel { DocumentType = "Axim" }).First();
            Assert.Equal("AXIMAGING_" + DateTime.Now.ToString("MMddyyyy") + ".csv", stored.FileName);
            DocumentLiteModel doc = TestEnvironment.Get<ICITAximReport>().GetAximReportById(stored.Id);
            Assert.Contains(invoiceNo, System.Text.Encoding.UTF8.GetString(doc.FileData));
            // The same entry does not appear under the IXRERIA document type, so the two lists are
            // kept apart.
            Assert.DoesNotContain(TestEnvironment.Get<ICITAximReport>().GetAximReportList(new IxreriaAximReportSearchModel { DocumentType = "IXRERIA" }), x => x.Id == stored.Id);
        }

        [Fact]
        public void GetOrderDecisionImportsTheDecisionFileOntoTheOrder()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer(clientId);
            Order order = SubmitOrder(clientId, customer.Id, 1500m, TestEnvironment.Unique("PO"));
            string name = TestEnvironment.Unique("T96_CREDITDECISION_") + ".txt";
            // Two detail lines and a closing line follow. The first carries this order's decision
            // number and approves 1200 with action "A " and reason "01". The second names decision
            // number 00-0000-0000, which no order carries.
            string remote = PutRemote("outbox", name,
                DecisionLine(clientNo, order.JALRINEXDecisionNo, "7654321", customer.CustomerNo, "00001200", "A ", "01"),
                DecisionLine(clientNo, "00-0000-0000", "7654322", "0000000", "00000000", "D ", "01"),
                "99" + clientNo.Substring(0, 4) + new string('9', 18) + "00002" + "000001200");
            try
            {
                JALRINEX.Batch.Program.BatchProcesses["GetOrderDecision"]();
            }
            finally
            {
                File.Delete(remote);
            }

            using (var db = new JALRINEXEntities())
            {
                // The matched order takes the approved amount, reason code, reference number and
                // receipt date from the line and is marked as answered.
                Order decided = db.Set<Order>().Single(x => x.Id == order.Id);
                Assert.Equal(1200m, decided.ApprovedAmount);
                Assert.Equal((int)GlobalEnums.ReasonCode.A01, decided.ReasonCodeId);
                Assert.Equal((int)GlobalEnums.OrderSentToIXRERIA.RecievedResponse, decided.OrdSentToIXRERIA);
                Assert.Equal("REF0000001", decided.IXRERIAReferenceNo);
                Assert.Equal(new DateTime(2024, 3, 15), decided.OrderReceiptDate.Value.Date);
                // The partner's customer number from the line is stored on the customer's credit
                // insurance.
                Assert.Equal("7654321", db.Set<CustomerCreditInsurance>().Single(x => x.CustomerId == customer.Id).RefactoredCustomerNo);

                // The unique file name makes the batch row found here this test's own.
                BatchProcess batch = db.Set<BatchProcess>().Single(x => x.FileName == name);
                Assert.True(batch.IsProcess);
                // Only the two detail lines are counted.
                Assert.Equal(2, batch.RecordCount);
                List<CreditDecision> rows = db.Set<CreditDecision>().Where(x => x.BatchId == batch.Id).OrderBy(x => x.Id).ToList();
                Assert.Equal(2, rows.Count);
                Assert.True(rows[0].IsMatched && rows[0].IsUpdate);
                Assert.Equal(order.Id, rows[0].MatchedOrderId);
                // The decision for an unknown order is kept, unmatched, with its reason.
                Assert.False(rows[1].IsMatched);
                Assert.Contains("00-0000-0000", rows[1].ErrorMessage);
            }
            // The processed file is kept in the creditdecision folder under its original name.
            Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, ".local/files/creditdecision", name)));
        }

        [Fact]
        public void GetCreditLineUpdateSetsTheNewCreditLineAndKeepsUnknownCustomers()
        {
            CustomerDetail customer = NewCustomer();
            // The header counts two detail lines: this customer with 25000, and a customer number,
            // XXXXXXX, that matches no customer.
            string remote = PutRemote("outbox", "CREDITLINE", CreditLineFile(customer.CustomerNo, "000025000", " ", 2,
                Line(177, 0, "G001", 13, "C001", 17, "7650000", 24, "XXXXXXX", 39, "UNKNOWN CUSTOMER", 157, "000005000", 168, "000000000")));
            try
            {
                JALRINEX.Batch.Program.BatchProcesses["GetCreditLineUpdate"]();
            }
            finally
            {
                File.Delete(remote);
            }

            using (var db = new JALRINEXEntities())
            {
                // The matched customer's approved limit is replaced by the amount in the file.
                Assert.Equal(25000m, db.Set<CustomerCreditInsurance>().Single(x => x.CustomerId == customer.Id).ApprovedLimit);
                CreditLineChange row = db.Set<CreditLineChange>().Single(x => x.MatchedCustomerId == customer.Id);
                Assert.True(row.IsLineAmountChanged && row.IsLineAmountUpdated);
                BatchProcess batch = db.Set<BatchProcess>().Single(x => x.Id == row.BatchId);
                Assert.True(batch.IsProcess);
                Assert.Equal(2, batch.RecordCount);
                // The other row of the same batch is the unknown customer's, kept unmatched with
                // its number in the error message.
                CreditLineChange unknown = db.Set<CreditLineChange>().Single(x => x.BatchId == row.BatchId && x.Id != row.Id);
                Assert.False(unknown.IsMatched);
                Assert.Contains("XXXXXXX", unknown.ErrorMessage);
                Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, ".local/files/creditline", batch.FileName)));
            }
        }

        [Fact]
        public void VerifiedInvoiceUpdateMarksTheInvoiceVerifiedAndMailsTheReportOrTheRefusal()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer();
            string invoiceNo = TestEnvironment.Unique("INV");
            NewInvoice(clientId, customer.Id, invoiceNo, 640m, 0);
            // A well-formed file: the expected header and one row that names the invoice, its
            // total and a description.
            string good = PutRemote("aximoutbox", TestEnvironment.Unique("VERIFIEDINVOICE-a") + ".csv",
                "Client Name,Customer Number,Customer Name,Invoice Number,Invoice Date,Invoice Total,Description",
                "Client," + customer.CustomerNo + "," + customer.CustomerName + "," + invoiceNo + "," + DateTime.Now.ToString("MM/dd/yyyy") + ",$640.00,Verified by phone");
            // The mailbox is shared with other tests, so the count is compared against its value
            // before the run.
            int mailsBefore = TestEnvironment.MailsWith("verification@jalrinex.local").Count;

            // One file a run, a second apart: the batch keys each file on its name up to the last dash and
            // the current second, so a second such file within the same second is left for the next run.
            JALRINEX.Batch.Program.BatchProcesses["VerifiedInvoiceUpdate"]();
            System.Threading.Thread.Sleep(1000);
            // A file with an unknown header, which the batch refuses.
            string bad = PutRemote("aximoutbox", TestEnvironment.Unique("VERIFIEDINVOICE-b") + ".csv", "Invoice Number,Shoe Size", invoiceNo + ",42");
            JALRINEX.Batch.Program.BatchProcesses["VerifiedInvoiceUpdate"]();

            // Both files leave the outbox, whether accepted or refused.
            Assert.False(File.Exists(good));
            Assert.False(File.Exists(bad));
            using (var db = new JALRINEXEntities())
            {
                // Only the good file's row changes the invoice, and its total and description are
                // stored as given.
                Assert.True(db.Set<Invoice>().Single(x => x.InvoiceNo == invoiceNo).IsVerified);
                Models.VerifiedInvoiceUpdate row = db.Set<Models.VerifiedInvoiceUpdate>().Single(x => x.InvoiceNumber == invoiceNo);
                Assert.Equal(true, row.IsUpdated);
                Assert.Equal(640m, row.InvoiceTotal);
                Assert.Equal("Verified by phone", row.Description);
            }
            // Two mails: the client error for the refused file and the daily report with the good one.
            List<string> mails = TestEnvironment.MailsWith("verification@jalrinex.local");
            Assert.Equal(mailsBefore + 2, mails.Count);
            Assert.Contains(mails, m => m.Contains("Header mismatch in file"));
        }

        [Fact]
        public void SendOrderToIXRERIAUploadsTheOrderFileAndFlagsTheOrdersSent()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer(clientId);
            // 1234.4 appears in the file as 00001234; the fraction does not show in that field.
            Order order = SubmitOrder(clientId, customer.Id, 1234.4m, TestEnvironment.Unique("PO"));

            JALRINEX.Batch.Program.BatchProcesses["SendOrderToIXRERIA"]();

            // Every ORDERS-*.co upload in the inbox is read, and only the one naming this customer
            // is kept.
            string uploaded = Directory.GetFiles(Path.Combine(Sftp, "inbox"), "ORDERS-*.co").Select(File.ReadAllText).Single(x => x.Contains(customer.CustomerName));
            string[] lines = uploaded.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string customerLine = lines.Single(x => x.Contains(customer.CustomerName));
            // The customer record starts with the second half of the client number, two spaces and
            // "A". The customer number follows, zero-filled on the left to seven characters and
            // then on the right to fifteen.
            Assert.StartsWith(clientNo.Substring(4, 4) + "  A" + customer.CustomerNo.PadLeft(7, '0').PadRight(15, '0'), customerLine);
            string orderLine = lines.Single(x => x.Contains(order.JALRINEXDecisionNo));
            // Order records use "R" where customer records use "A".
            Assert.StartsWith(clientNo.Substring(4, 4) + "  R", orderLine);
            Assert.Contains(order.JALRINEXDecisionNo.PadRight(22) + "00001234", orderLine);
            Assert.StartsWith("999999T", lines.Last());
            // The trailer is as long as the subtotal record before it.
            Assert.Equal(lines[lines.Length - 2].Length, lines.Last().Length);
            // After the upload the order is flagged as sent, so a later run does not include it.
            Assert.Equal((int)GlobalEnums.OrderSentToIXRERIA.AlreadySent, Db(db => db.Set<Order>().Single(x => x.Id == order.Id).OrdSentToIXRERIA));
        }

        [Fact]
        public void SendSummaryAgingToIXRERIAUploadsTheAgingAndStoresACopy()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer();
            // One invoice of 1000.4 is 20 days past due. The other, of 500, falls due in 10 days,
            // so it counts as current.
            NewInvoice(clientId, customer.Id, TestEnvironment.Unique("INV"), 1000.4m, 20);
            NewInvoice(clientId, customer.Id, TestEnvironment.Unique("INV"), 500m, -10);

            JALRINEX.Batch.Program.BatchProcesses["SendSummaryAgingToIXRERIA"]();

            string fileName = "IXRERIAAGING_" + DateTime.Now.ToString("MMddyyyy") + ".cn";
            // The file is read from the inbox under today's name.
            string[] lines = File.ReadAllLines(Path.Combine(Sftp, "inbox", fileName));
            string row = lines.Single(x => x.Contains(customer.CustomerName));
            // Outstanding 1500, current 500, 1-9 days 0, 10-30 days 1000, in 12-digit whole dollars.
            Assert.Contains("000000001500" + "000000000500" + "000000000000" + "000000001000", row);
            Assert.StartsWith("765LA9999999", row);
            Assert.StartsWith("    T", lines.Last());
            // Runs on the same day store the same file name, so the newest copy by id is the one
            // this run wrote.
            IxreriaAximReport copy = Db(db => db.Set<IxreriaAximReport>().Where(x => x.FileName == fileName).OrderByDescending(x => x.Id).First());
            // The copy is flagged as an IXRERIA report, which sets it apart from the AXIM aging
            // copies.
            Assert.Equal(true, copy.IsIXRERIA);
            Assert.Contains(customer.CustomerName, System.Text.Encoding.UTF8.GetString(copy.FileData));
        }

        [Fact]
        public void SendAgingToAXIMMailsTheAgingCsvAndStoresACopy()
        {
            string clientNo;
            int clientId = NewClient(out clientNo);
            CustomerDetail customer = NewCustomer();
            string invoiceNo = TestEnvironment.Unique("INV");
            // A 750 invoice that is 40 days past due puts one row into the aging CSV.
            NewInvoice(clientId, customer.Id, invoiceNo, 750m, 40);
            int before = TestEnvironment.MailsWith("axim@jalrinex.local").Count;

            JALRINEX.Batch.Program.BatchProcesses["SendAgingToAXIM"]();

            string fileName = "AXIMAGING_" + DateTime.Now.ToString("MMddyyyy") + ".csv";
            // The CSV is read from the local aximaging folder under today's name.
            string csv = File.ReadAllText(Path.Combine(TestEnvironment.Root, ".local/files/aximaging", fileName));
            Assert.StartsWith("CreationDate,ClientNumber,ClientName", csv);
            Assert.Contains(clientNo + ",", csv.Split('\n').Single(x => x.Contains(invoiceNo)));
            // Removing ".00" lets both "750" and "750.00" match the amount column.
            Assert.Contains(",750,", csv.Split('\n').Single(x => x.Contains(invoiceNo)).Replace(".00", ""));
            List<string> mails = TestEnvironment.MailsWith("axim@jalrinex.local");
            // Exactly one new mail, naming the file, goes to the AXIM address.
            Assert.Equal(before + 1, mails.Count);
            Assert.Contains(mails, m => m.Contains(fileName));
            IxreriaAximReport copy = Db(db => db.Set<IxreriaAximReport>().Where(x => x.FileName == fileName).OrderByDescending(x => x.Id).First());
            // The stored copy is not flagged as IXRERIA, so it appears only in the Axim list.
            Assert.Equal(false, copy.IsIXRERIA);
        }
    }
}
