/*
 * Exercises the customer services end to end against a live database: each test builds its data
 * through the business services or, where another area normally writes the rows, directly through
 * the entity context, then checks both the service answers and the stored rows. Services come from
 * TestEnvironment, and every read-back opens its own short-lived JALRINEXEntities so it sees what
 * the services committed. Names, client numbers and invoice numbers go through
 * TestEnvironment.Unique, and phones are random, so tests can share one database. The helpers
 * follow the order the data needs: customer, then client, then relationship, then assignment and
 * invoice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using JALRINEX.Business;
using JALRINEX.Common;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>Customer (debtor) setup jobs.</summary>
    public class CustomerTests
    {
        /// <summary>
        /// Creator id stamped on every row the helpers and tests write, except where a test needs a
        /// distinct editor from TestEnvironment.NewUser to isolate its audit entries.
        /// </summary>
        private const int User = 1;
        /// <summary>
        /// One shared generator for phones and refactored numbers; a fresh Random per call could
        /// repeat values when seeded close together.
        /// </summary>
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// Resolves a business service from the test environment; each call fetches the service
        /// anew rather than caching it here.
        /// </summary>
        private static T Get<T>()
        {
            return TestEnvironment.Get<T>();
        }

        /// <summary>
        /// A new context per read-back, always disposed by the caller's using block, so assertions
        /// see committed rows rather than entities tracked by an earlier context.
        /// </summary>
        private static JALRINEXEntities Db()
        {
            return new JALRINEXEntities();
        }

        private static string Phone()
        {
            // Upper bounds of Random.Next are exclusive, so this yields e.g. "452-731-6084": two
            // groups in 200..998 and one in 1000..9998, always in 3-3-4 digit shape with hyphens.
            return Rnd.Next(200, 999) + "-" + Rnd.Next(200, 999) + "-" + Rnd.Next(1000, 9999);
        }

        private static CustomerDetailModel CustomerModel(string name, string phone)
        {
            // A complete, active customer; the fixed address is what the merge screen test later
            // expects back as "12 Elm Street Unit 4, Dallas, TX 75001".
            CustomerDetailModel model = new CustomerDetailModel
            {
                CustomerName = name, Address1 = "12 Elm Street", Address2 = "Unit 4", City = "Dallas", State = "TX",
                Zip = "75001", Phone = phone, CreatedBy = User, IsActive = true
            };
            // The model arrives with a CreditInsurance object already set, and that child needs
            // its own creator id; a test that wants no credit insurance nulls it afterwards.
            model.CreditInsurance.CreatedBy = User;
            return model;
        }

        private static int NewCustomer(string name, string phone = null)
        {
            // A null phone draws a random one, so callers pass a phone only when a later step must
            // reuse it.
            ResponseModel saved = Get<ICustomerDetail>().Save(CustomerModel(name, phone ?? Phone()));
            // Passing saved.Message makes a failing save report the service's own reason.
            Assert.True(saved.Status == 1, saved.Message);
            return saved.Id;
        }

        /// <summary>A client with its master setup (client number of 8 characters), as the client setup jobs make it.</summary>
        private static int NewClient(string name)
        {
            // The client number is the last eight characters of the name, upper-cased; Substring
            // throws ArgumentOutOfRangeException for a name shorter than eight characters.
            return TestEnvironment.NewClient(name, name.Substring(name.Length - 8).ToUpper(), false);
        }

        private static int Link(int customerId, int clientId, decimal creditLine = 5000m)
        {
            // Relationships take the customer id as a string, while ClientId is an int.
            CustomerClientRelationshipModel rel = new CustomerClientRelationshipModel
            {
                ClientId = clientId, CustomerId = customerId.ToString(), CreatedBy = User, IsActive = true
            };
            // The credit line given here becomes the relationship's client limit, which the
            // balance and list tests read back as CreditLine and RefactorClientLimit.
            rel.RefactoredCreditInsurance.RefactorClientLimit = creditLine;
            // The billing DBA is set so the relationship tests can find it again in the detail and
            // in the filtered client list.
            rel.CustomerBillingInfo.CustomerDBA = "Billing DBA";
            ResponseModel saved = Get<ICustomerClientRelationship>().SaveCustClientRelationship(rel);
            Assert.True(saved.Status == 1, saved.Message);
            return saved.Id;
        }

        /// <summary>
        /// An approved assignment of the client holding one open invoice of the customer, due the given number of
        /// days ago. The assignment jobs are another area; the rows are written as they leave them.
        /// </summary>
        private static int AddInvoice(int clientId, int customerId, decimal amount, int daysPastDue, string invoiceNo)
        {
            // Assignment and invoice are saved in two steps because the invoice needs the
            // assignment's generated Id, which exists only after the first SaveChanges.
            using (JALRINEXEntities db = Db())
            {
                Assignment assignment = new Assignment
                {
                    ClientId = clientId, WorkFlowRuleId = 16, AssignmentNumber = invoiceNo, AssignmentDate = DateTimeOffset.Now.AddDays(-60),
                    IsActive = true, TotalAmount = amount, CreatedBy = User, CreatedOn = DateTimeOffset.Now
                };
                db.Set<Assignment>().Add(assignment);
                db.SaveChanges();
                Invoice invoice = new Invoice
                {
                    CustomerId = customerId, AssignmentId = assignment.Id, DocumentType = 10, InvoiceNo = invoiceNo,
                    InvoiceDate = DateTimeOffset.Now.AddDays(-30 - daysPastDue), InvoiceDueDate = DateTimeOffset.Now.AddDays(-daysPastDue),
                    InvoiceAmount = amount, GrossAmount = amount, IsEligible = true, IsActive = true, CreatedBy = User, CreatedOn = DateTimeOffset.Now
                };
                db.Set<Invoice>().Add(invoice);
                db.SaveChanges();
                return invoice.Id;
            }
        }

        /// <summary>
        /// Covers the plain customer save: numbering, the cleaned address copy, the credit
        /// insurance row, the audit entry, lookups, refusal of a reused phone, edits and a save
        /// without credit insurance.
        /// </summary>
        [Fact]
        public void CustomerSaveNumbersCleansAndAuditsAndRefusesAPhoneInUse()
        {
            string name = TestEnvironment.Unique("Acme Widgets ");
            // The phone is kept so the cleaned copy can be compared and a second customer can try
            // to reuse it.
            string phone = Phone();
            int id = NewCustomer(name, phone);
            string number;

            using (JALRINEXEntities db = Db())
            {
                CustomerDetail customer = db.Set<CustomerDetail>().Single(x => x.Id == id);
                // A saved customer gets a seven-digit number, kept here so the later edit can be
                // shown not to change it.
                Assert.Matches("^[0-9]{7}$", customer.CustomerNo);
                number = customer.CustomerNo;
                CustomerCleanedAddress cleaned = db.Set<CustomerCleanedAddress>().Single(x => x.CustomerId == id);
                // The cleaned copy stores the phone without hyphens, e.g. "452-731-6084" becomes
                // "4527316084", and the name upper-cased.
                Assert.Equal(phone.Replace("-", ""), cleaned.Phone);
                Assert.Equal(name.ToUpper(), cleaned.CustomerName);
                Assert.True(db.Set<CustomerCreditInsurance>().Any(x => x.CustomerId == id));
                // Audit rows are found by joining each trail entry to its detail: the entry must
                // point at this customer's id and its detail must carry header id 11.
                Assert.True(db.Set<AuditTrail>().Join(db.Set<AuditDetail>(), t => t.AuditDetailId, d => d.Id, (t, d) => new { t, d }).Any(x => x.t.AuditHeaderIdValue == id && x.d.AuditHeaderId == 11));
            }
            // Despite its name, GetCustomerByName takes an id and returns that customer.
            Assert.Equal(name, Get<ICustomerDetail>().GetCustomerByName(id).CustomerName);
            // The lookup searched by the full name must offer this customer's id among its values.
            Assert.Contains(Get<ICustomerDetail>().GetCustomerLookup(name), x => x.value == id);

            // A different customer with the same phone is refused with status 0.
            ResponseModel refused = Get<ICustomerDetail>().Save(CustomerModel(TestEnvironment.Unique("Other "), phone));
            Assert.Equal(0, refused.Status);

            // An edit keeps the customer's number; a customer posted without credit insurance is saved and answered so.
            CustomerDetailModel edit = CustomerModel(name, phone);
            // Setting Id turns the save into an edit of the existing customer rather than a new
            // one.
            edit.Id = id;
            edit.Address1 = "14 Elm Street";
            Assert.Equal(1, Get<ICustomerDetail>().Save(edit).Status);
            CustomerDetailModel bare = CustomerModel(TestEnvironment.Unique("Bare "), Phone());
            // With CreditInsurance null the save must still succeed, checked below by status and a
            // stored row.
            bare.CreditInsurance = null;
            ResponseModel saved = Get<ICustomerDetail>().Save(bare);
            using (JALRINEXEntities db = Db())
            {
                CustomerDetail customer = db.Set<CustomerDetail>().Single(x => x.Id == id);
                // Address and number are compared together: the address shows the edit, the number
                // shows it kept the one assigned at creation.
                Assert.Equal(new[] { "14 Elm Street", number }, new[] { customer.Address1, customer.CustomerNo });
                Assert.Equal(1, saved.Status);
                Assert.True(db.Set<CustomerDetail>().Any(x => x.Id == saved.Id));
            }
        }

        /// <summary>
        /// Covers the order-screen save: a new customer is numbered and linked to the client, the
        /// same data is found again, and a new name under a known phone is created but flagged.
        /// </summary>
        [Fact]
        public void SaveClientCustomerCreatesANumberedLinkedCustomerThenFindsItByPhone()
        {
            string clientName = TestEnvironment.Unique("Client");
            int clientId = NewClient(clientName);
            CustomerDetailModel model = CustomerModel(TestEnvironment.Unique("Order Cust "), Phone());
            model.Address1 = TestEnvironment.Unique("Lone Road ");
            model.Address2 = null; // stored cleaned as NULL, entered again cleaned as ""
            model.Zip = "10001";
            model.ClientId = clientId;

            // SaveClientCustomer returns the customer id in Id and an order-detail model in
            // ResponseObject.
            ResponseModel created = Get<ICustomerDetail>().SaveClientCustomer(model);
            Assert.Equal(1, created.Status);
            ClientOrderDetailModel order = (ClientOrderDetailModel)created.ResponseObject;
            // CustomerType 1 marks a customer this call created, against 2 below for one it found.
            Assert.Equal(1, order.CustomerType);
            using (JALRINEXEntities db = Db())
            {
                CustomerClientRelationship link = db.Set<CustomerClientRelationship>().Single(x => x.CustomerId == created.Id);
                Assert.Equal(clientId, link.ClientId);
                // The link code is the client name's last four characters, upper-cased, a hyphen
                // and the customer number: a client name ending in "x7k2" gives "X7K2-" followed
                // by the seven-digit number.
                Assert.Equal(clientName.Substring(clientName.Length - 4).ToUpper() + "-" + order.CustomerNo, link.CustClientCode);
                // The cleaned copy holds the upper-cased street, which is what the repeat save
                // below must match.
                Assert.True(db.Set<CustomerCleanedAddress>().Any(x => x.CustomerId == created.Id && x.Address1 == model.Address1.ToUpper()));
            }

            // Posting the same model again finds the existing customer: same Id, and CustomerType
            // 2 instead of 1.
            ResponseModel again = Get<ICustomerDetail>().SaveClientCustomer(model);
            Assert.Equal(created.Id, again.Id);
            Assert.Equal(2, ((ClientOrderDetailModel)again.ResponseObject).CustomerType);

            // Another name and address under the same phone: a new customer, flagged for follow-up.
            CustomerDetailModel other = CustomerModel(TestEnvironment.Unique("Other Cust "), model.Phone);
            other.Address1 = TestEnvironment.Unique("Far Road ");
            other.Zip = "20001";
            other.ClientId = clientId;
            ResponseModel phoneMatched = Get<ICustomerDetail>().SaveClientCustomer(other);
            // Name, address and zip differ, so the phone alone does not make it the same customer;
            // a new id is returned.
            Assert.NotEqual(created.Id, phoneMatched.Id);
            using (JALRINEXEntities db = Db())
            {
                Assert.Equal("Phone Matched", db.Set<CustomerDetail>().Single(x => x.Id == phoneMatched.Id).StatusDesc);
            }
        }

        /// <summary>
        /// Covers the master customer list: aging buckets from two invoices, a filter that excludes
        /// the customer, the single-customer view and both export formats.
        /// </summary>
        [Fact]
        public void MasterCustomerListComputesTheAgingAndExportsExcelAndPdf()
        {
            int clientId = NewClient(TestEnvironment.Unique("Client"));
            string phone = Phone();
            int id = NewCustomer(TestEnvironment.Unique("Master Cust "), phone);
            Link(id, clientId);
            // Due in five days, so the 1000 falls in Current.
            AddInvoice(clientId, id, 1000m, -5, TestEnvironment.Unique("INV"));
            // 45 days past due, so the 250 falls in the 31-60 bucket; the total is 1000 + 250 =
            // 1250.
            AddInvoice(clientId, id, 250m, 45, TestEnvironment.Unique("INV"));

            // The phone is sent wrapped in parentheses, and the single-row assertion requires the
            // search to find the customer despite that punctuation.
            MasterCustomerSearchModel search = new MasterCustomerSearchModel { CustomerId = id.ToString(), Phone = "(" + phone + ")" };
            MasterCustomerListModel row = Assert.Single(Get<IMasterCustomerList>().GetMasterCustomerList(search));
            Assert.Equal(1250m, row.Total);
            Assert.Equal(1000m, row.Current);
            Assert.Equal(250m, row.Days_31_60);
            // Same customer id with a city/state/zip filter that cannot match must return no rows.
            Assert.Empty(Get<IMasterCustomerList>().GetMasterCustomerList(new MasterCustomerSearchModel { CustomerId = id.ToString(), CSZ = "Nowhere" }));
            Assert.Equal(id, Get<IMasterCustomer>().GetMasterCustomerById(id).CustomerId);

            // The Excel variant of the export table keeps numbers numeric, read back with
            // GetDouble below.
            DataTable excel = Get<IMasterCustomerList>().ExportMasterCustomerReportDT(new MasterCustomerSearchModel { CustomerId = id.ToString(), reportType = "Excel" });
            // The table name becomes the worksheet name looked up on the workbook.
            excel.TableName = "MasterCustomerList";
            DataSet excelSet = new DataSet();
            excelSet.Tables.Add(excel);
            using (XLWorkbook wb = Get<IMasterCustomerList>().ExportMasterCustomerInExcel(excelSet))
            {
                // Row 1 holds the headers, so row 2 is the only customer; DataTable column indexes
                // start at 0 and worksheet columns at 1, hence the +1.
                Assert.Equal(1250, wb.Worksheet("MasterCustomerList").Cell(2, excel.Columns.IndexOf("Total A/R (NCL-5)") + 1).GetDouble());
            }

            DataTable pdf = Get<IMasterCustomerList>().ExportMasterCustomerReportDT(new MasterCustomerSearchModel { CustomerId = id.ToString(), reportType = "PDF" });
            // The PDF variant holds the same total as formatted text with a thousands separator
            // and two decimals.
            Assert.Equal("1,250.00", pdf.Rows[0]["Total A/R (NCL-5)"]);
            DataSet pdfSet = new DataSet();
            pdfSet.Tables.Add(pdf);
            using (MemoryStream ms = new MemoryStream())
            {
                // A4 turned to landscape for the wide report.
                iTextSharp.text.Document doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate());
                // The writer binds the document to the memory stream before rendering, so the
                // rendered pages land in ms.
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, ms);
                Get<IMasterCustomerList>().RenderMasterCustomerInPDF(pdfSet, doc);
                // The first four bytes of any PDF are the ASCII header "%PDF", enough to show
                // output was produced.
                Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(ms.ToArray(), 0, 4));
            }
        }

        /// <summary>
        /// Covers the name and address screen: a change of name, city, type and refactored number
        /// is stored and the number change is written to history.
        /// </summary>
        [Fact]
        public void NameAddressChangeStoresTheCustomerAndTheRefactorNumberHistory()
        {
            int id = NewCustomer(TestEnvironment.Unique("Rename Cust "));
            // A new customer has exactly one name/address row, which is edited in place and posted
            // back.
            MasterCustomerNameAddressModel current = Assert.Single(Get<IMasterCustomerNamesAdderess>().GetCustomerNameAddressList(id));
            string newName = TestEnvironment.Unique("Renamed ");
            // Random.Next's upper bound is exclusive, so the new number runs 1000000..9999998 and
            // always differs from 9999999.
            string refactorNo = Rnd.Next(1000000, 9999999).ToString();
            current.CustomerName = newName;
            current.City = "Houston";
            current.CustomerType = 1;
            current.RefactoredCustomerNo = refactorNo;
            current.CreatedBy = User;

            ResponseModel saved = Get<IMasterCustomerNamesAdderess>().CustomerNameAddressAddUpdate(current);
            Assert.True(saved.Status == 1, saved.Message);
            MasterCustomerNameAddressModel after = Assert.Single(Get<IMasterCustomerNamesAdderess>().GetCustomerNameAddressList(id));
            Assert.Equal(newName, after.CustomerName);
            Assert.Equal("Houston", after.City);
            Assert.Equal(refactorNo, after.RefactoredCustomerNo);
            using (JALRINEXEntities db = Db())
            {
                // 9999999 is the refactored number a newly saved customer carries, as the merge
                // screen test also expects; the history must record it as the old value.
                Assert.True(db.Set<RefactoredCustomerNoHistory>().Any(x => x.NewRefactoredCustomerNo == refactorNo && x.OldRefactoredCustomerNo == "9999999"));
            }
        }

        /// <summary>
        /// Covers customer contacts: saving, listing, and the email flag flipping on each call.
        /// </summary>
        [Fact]
        public void ContactsAreSavedListedAndTheirEmailFlagToggles()
        {
            int id = NewCustomer(TestEnvironment.Unique("Contact Cust "));
            string contact = TestEnvironment.Unique("Jo ");
            ResponseModel saved = Get<IMasterCustomerContacts>().SaveContact(new MasterCustomerContactsModel
            {
                CustomerId = id, ContactName = contact, Email = "jo@example.test", Phone = "214-555-0199", CreatedBy = User
            });
            Assert.Equal(1, saved.Status);
            MasterCustomerContactsModel listed = Assert.Single(Get<IMasterCustomerContacts>().GetCustomerContactsList(id));
            Assert.Equal(contact, listed.ContactName);
            // A contact starts with emailing off; each UpdateEmailFlagForContact call flips it.
            Assert.False(listed.IsEmail);

            // The first call turns emailing on and answers with this exact message, which the list
            // then reflects.
            Assert.Equal("Emailing Enabled For Contact Sucessfully", Get<IMasterCustomerContacts>().UpdateEmailFlagForContact(listed.Id).Message);
            Assert.True(Get<IMasterCustomerContacts>().GetCustomerContactsList(id).Single().IsEmail);
            // The second call turns it off again.
            Assert.StartsWith("Emailing Disabled", Get<IMasterCustomerContacts>().UpdateEmailFlagForContact(listed.Id).Message);
            // An id with no contact answers status 0.
            Assert.Equal(0, Get<IMasterCustomerContacts>().UpdateEmailFlagForContact(-1).Status);
        }

        [Fact]
        public void CreditInfoUpdateStoresTheLimitsAndALineTypeHistoryEntryAndAuditsIt()
        {
            // a customer the order screen made, stored with the refactored number 9999999 and its type
            string name = TestEnvironment.Unique("Credit Cust ");
            // Created through the order-screen path, so the customer already has a credit
            // insurance row whose id the update must address.
            CustomerDetailModel model = CustomerModel(name, Phone());
            model.ClientId = NewClient(TestEnvironment.Unique("Client"));
            int id = Get<ICustomerDetail>().SaveClientCustomer(model).Id;
            // A new user as editor keeps this test's audit entries apart from those of every other
            // test.
            int editor = TestEnvironment.NewUser().Id;
            int creditId;
            using (JALRINEXEntities db = Db())
            {
                creditId = db.Set<CustomerCreditInsurance>().Single(x => x.CustomerId == id).Id;
            }
            // Id is the existing credit row; the update sets limits, line type and insured flag,
            // with OldLineType 0 as the previous type.
            ResponseModel saved = Get<IMasterCustomerCreditInfo>().CustomerCreditInfoUpdate(new MasterCustomerCreditInformationModel
            {
                Id = creditId, CustomerId = id, Refactored = true, ApprovedLimit = 20000m, LineType = 83, OldLineType = 0,
                LineTypeName = "SUB", CreditInsured = true, CreditInsuranceLimit = 15000m, InternalCreditLimit = 12000m,
                Statements = true, CreatedBy = editor
            });
            Assert.True(saved.Status == 1, saved.Message);
            // The audit entry for ApprovedLimit by this editor carries the new value and the
            // customer's name.
            AuditTrailListModel limit = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.CustomerCreditInsurance, editor, "ApprovedLimit");
            Assert.Equal(20000m, decimal.Parse(limit.NewValue));
            Assert.Equal(name, limit.CustomerName);
            // Refactored number and type are not part of this update, so neither may appear among
            // the editor's audit entries.
            Assert.DoesNotContain(TestEnvironment.AuditTrail(GlobalEnums.AuditHeader.CustomerCreditInsurance, editor), x => x.Detail == "RefactoredCustomerNo" || x.Detail == "RefactorCustomerType");
            using (JALRINEXEntities db = Db())
            {
                CustomerCreditInsurance credit = db.Set<CustomerCreditInsurance>().Single(x => x.Id == creditId);
                // The limit changes while the refactored number stays 9999999.
                Assert.Equal(new object[] { 20000m, "9999999" }, new object[] { credit.ApprovedLimit, credit.RefactoredCustomerNo });
                Assert.Equal(83, credit.LineType);
                Assert.True(credit.CreditInsured);
            }
            // One line-type change gives one history row, named by LineTypeName.
            Assert.Equal("SUB", Assert.Single(Get<IMasterCustomerCreditInfo>().getCustomerLineTypeHistories(id)).LineType);
        }

        /// <summary>
        /// Covers per-client balances and invoice detail, then a bulk credit line update that mails
        /// a notice to the contact chosen for credit emails, and refusal of an unknown credit row.
        /// </summary>
        [Fact]
        public void BalancesPerClientAndTheBulkCreditStatusUpdateMailsTheCreditNotice()
        {
            string clientName = TestEnvironment.Unique("Client");
            int clientId = NewClient(clientName);
            string customerName = TestEnvironment.Unique("Balance Cust ");
            int id = NewCustomer(customerName);
            int linkId = Link(id, clientId, 5000m);
            // Ten days past due puts 700 in the first thirty days.
            int invoiceId = AddInvoice(clientId, id, 700m, 10, TestEnvironment.Unique("INV"));
            // 130 days past due puts 300 in 121+; total 700 + 300 = 1000.
            AddInvoice(clientId, id, 300m, 130, TestEnvironment.Unique("INV"));

            // One relationship gives one balance row, carrying the 5000 limit from Link.
            MasterCustomerBalancesModel balance = Assert.Single(Get<IMasterCustomerBalances>().GetCustomerBalancesList(id));
            Assert.Equal(clientName, balance.ClientName);
            Assert.Equal(1000m, balance.Total);
            Assert.Equal(700m, balance.FirstThirty);
            Assert.Equal(300m, balance.OneTwentyOnePlus);
            Assert.Equal(5000m, balance.CreditLine);
            List<BalanceScreenInvoiceViewModel> invoices = Get<IMasterCustomerBalances>().GetBalanceInvoiceDetail(clientId, id);
            Assert.Equal(2, invoices.Count);
            // The invoice detail buckets the same way, 700 in Days_1_30.
            Assert.Equal(700m, invoices.Single(x => x.Id == invoiceId).Days_1_30);

            int contactId = Get<IClientContact>().Save(new ClientContactModel
            {
                ClientId = clientId, FirstName = "Cora", LastName = "Credit", Email = "cora@example.test", IsActive = true, CreatedBy = User
            }).Id;
            // The contact is chosen for credit emails so the update below has a recipient for its
            // notice.
            Get<IClientContact>().SelectorDeselectCreditEmail(new[] { new ContactEmailSetupModel { ContactType = "ClientContacts", ContactId = contactId, ClientId = clientId } });
            ResponseModel updated = Get<IMasterCustomerBalances>().BulkCustomerClientCreditStatusUpdate(new[]
            {
                new CustomeClientCreditCodeUpdateModel
                {
                    // The credit row id from the balance row, plus the relationship id, name what
                    // the update changes; the credit line goes from 5000 to 9000.
                    CustomerClientCreditInsuranceId = balance.CustomerClientCreditInsuranceId.Value, CustomerClientId = linkId,
                    LineTypeId = 228, CreditLine = 9000m, ModifiedBy = User, CustomerId = id, ClientId = clientId
                }
            });
            Assert.Equal(1, updated.Status);
            Assert.Equal(9000m, Get<IMasterCustomerBalances>().GetCustomerBalancesList(id).Single().CreditLine);
            // Exactly one mail mentions this customer, and it must also name the client.
            string mail = Assert.Single(TestEnvironment.MailsWith(customerName));
            Assert.Contains("creditlimit@jalrinex.local", mail);
            Assert.Contains(clientName, mail);

            // A credit row id of -1 matches nothing and is refused with status 0.
            ResponseModel refused = Get<IMasterCustomerBalances>().BulkCustomerClientCreditStatusUpdate(new[]
            {
                new CustomeClientCreditCodeUpdateModel { CustomerClientCreditInsuranceId = -1, LineTypeId = 228, CustomerId = id, ClientId = clientId }
            });
            Assert.Equal(0, refused.Status);
        }

        /// <summary>
        /// Covers customer notes: a note is stored and listed with its author's name resolved from
        /// ActionBy.
        /// </summary>
        [Fact]
        public void NotesAreAddedAndListedWithTheirAuthor()
        {
            UserLiteModel user = TestEnvironment.NewUser();
            int userId = user.Id;
            int id = NewCustomer(TestEnvironment.Unique("Notes Cust "));

            ResponseModel saved = Get<IMasterCustomerNotes>().AddNotesForCustomer(new MasterCustomerNotesModel { CustomerId = id, ActionBy = userId, Notes = "Called about invoice 42" });
            Assert.Equal(1, saved.Status);
            MasterCustomerNotesModel note = Assert.Single(Get<IMasterCustomerNotes>().GetCustomerNotesList(id));
            Assert.Equal("Called about invoice 42", note.Notes);
            // ActionBy holds only the user id; the list resolves the name.
            Assert.Equal(user.Name, note.ActionByName);
        }

        /// <summary>
        /// Covers a customer-client relationship: its child rows, audit, retrieval, list view, an
        /// audited limit edit and refusal of a second link to the same pair.
        /// </summary>
        [Fact]
        public void RelationshipIsSavedWithItsPartsAuditedAndADuplicateRefused()
        {
            int clientId = NewClient(TestEnvironment.Unique("Client"));
            string name = TestEnvironment.Unique("Rel Cust ");
            int id = NewCustomer(name);
            int linkId = Link(id, clientId, 7500m);

            Assert.True(Get<ICustomerClientRelationship>().CheckCustomerClientRelationshipExists(clientId, id));
            CustomerClientRelationshipModel detail = Get<ICustomerClientRelationship>().GetCustClientDetail(linkId);
            Assert.Equal(clientId, detail.ClientId);
            Assert.Equal("Billing DBA", detail.CustomerBillingInfo.CustomerDBA);
            using (JALRINEXEntities db = Db())
            {
                // The relationship save writes a credit row holding the 7500 limit and a setup
                // row, both keyed by the relationship id.
                Assert.Equal(7500m, db.Set<CustomerClientCreditInsurance>().Single(x => x.CustomerClientId == linkId).RefactorClientLimit);
                Assert.True(db.Set<CustomerSetup>().Any(x => x.CustomerClientId == linkId));
                int creditInsuranceId = db.Set<CustomerClientCreditInsurance>().Single(x => x.CustomerClientId == linkId).Id;
                // The credit row's creation is audited under header id 12 with the credit row's id
                // as the value.
                Assert.True(db.Set<AuditTrail>().Join(db.Set<AuditDetail>(), t => t.AuditDetailId, d => d.Id, (t, d) => new { t, d }).Any(x => x.t.AuditHeaderIdValue == creditInsuranceId && x.d.AuditHeaderId == 12));
            }
            // -1 for the refactored and credit-insured filters lets both states through, so only
            // the client filter narrows the list.
            Assert.Equal("Billing DBA", Get<ICustomerClientList>().getCustomerClientFilteredList(new CustomerClientSearchModel
            {
                Refractored = -1, CreditInsured = -1, ClientId = clientId
            }).Single().CustomerDBA);

            // An edit of the client limit is audited old -> new under the relationship's customer.
            int editor = TestEnvironment.NewUser().Id;
            using (JALRINEXEntities db = Db())
            {
                // The detail is posted back with the ids of the existing setup and credit rows, so
                // the save addresses those rows.
                detail.MasterCustomerSetup.Id = db.Set<CustomerSetup>().Single(x => x.CustomerClientId == linkId).Id;
                detail.RefactoredCreditInsurance.Id = db.Set<CustomerClientCreditInsurance>().Single(x => x.CustomerClientId == linkId).Id;
            }
            detail.RefactoredCreditInsurance.RefactorClientLimit = 9000m;
            detail.CreatedBy = editor;
            Assert.Equal(1, Get<ICustomerClientRelationship>().SaveCustClientRelationship(detail).Status);
            AuditTrailListModel limit = TestEnvironment.AuditUpdate(GlobalEnums.AuditHeader.CustomerClientCreditInsurance, editor, "RefactorClientLimit");
            // The audit entry records old 7500 and new 9000 and names the relationship's customer.
            Assert.Equal(new[] { 7500m, 9000m }, new[] { decimal.Parse(limit.OldValue), decimal.Parse(limit.NewValue) });
            Assert.Equal(name, limit.CustomerName);

            CustomerClientRelationshipModel duplicate = new CustomerClientRelationshipModel { ClientId = clientId, CustomerId = id.ToString(), CreatedBy = User, IsActive = true };
            // The same client and customer already linked, so a second relationship is refused
            // with status 0.
            Assert.Equal(0, Get<ICustomerClientRelationship>().SaveCustClientRelationship(duplicate).Status);
        }

        /// <summary>
        /// Covers the customer-client list and order submission info: open A/R from one invoice,
        /// client risk, lookups of linked and unpaid customers, and a phone-matched customer passed
        /// over by the number filter.
        /// </summary>
        [Fact]
        public void CustomerClientListAndOrderSubmissionInfoCarryTheOpenAR()
        {
            int clientId = NewClient(TestEnvironment.Unique("Client"));
            string name = TestEnvironment.Unique("List Cust "), phone = Phone();
            int id = NewCustomer(name, phone);
            // A second linked customer with no invoices separates the full client lookup from the
            // unpaid one.
            int idle = NewCustomer(TestEnvironment.Unique("Idle Cust "));
            Link(id, clientId, 1000m);
            Link(idle, clientId, 1000m);
            AddInvoice(clientId, id, 1500m, 20, TestEnvironment.Unique("INV"));

            // Refractored = 1 selects refactored relationships; the customer id narrows it to one
            // row.
            CustomerClientListModel row = Assert.Single(Get<ICustomerClientList>().getCustomerClientFilteredList(new CustomerClientSearchModel
            {
                Refractored = 1, CreditInsured = -1, ClientId = clientId, CustomerId = id.ToString()
            }));
            Assert.Equal(1500m, row.TotalAR);
            Assert.Equal(1500m, row.Days_1_30);
            // The asserted 500 equals the 1500 open A/R less the 1000 limit linked above.
            Assert.Equal(500m, row.ClientRisk);

            CustomerInfoModel info = Get<ICustomerClientList>().GetCustomerClientInfoforOrderSubmission(clientId, id);
            Assert.True(info.IsRelationship);
            Assert.Equal(1500m, info.TotalOpenAR);
            Assert.Equal(1000m, info.RefactorClientLimit);
            // A client id far beyond the new one is assumed to have no link to this customer, so
            // IsRelationship is false.
            Assert.False(Get<ICustomerClientList>().GetCustomerClientInfoforOrderSubmission(clientId + 100000, id).IsRelationship);

            // Both linked customers appear, the idle one included.
            Assert.Equal(2, Get<ICustomerClientList>().GetCustomerLookupforClient(clientId).Count());
            // Only the customer with an open invoice is unpaid.
            Assert.Equal(name, Assert.Single(Get<ICustomerClientList>().GetUnPaidCustomerLookupforClient(clientId)).text);

            // The phone-matched branch links an unnumbered customer to the client; the number filter passes over it.
            CustomerDetailModel matched = CustomerModel(TestEnvironment.Unique("Matched Cust "), phone);
            matched.Address1 = TestEnvironment.Unique("Other Road ");
            matched.ClientId = clientId;
            Assert.Equal(1, Get<ICustomerDetail>().SaveClientCustomer(matched).Status);
            // The first customer's number is read back so the filter below can search by it.
            string number;
            using (JALRINEXEntities db = Db())
            {
                number = db.Set<CustomerDetail>().Single(x => x.Id == id).CustomerNo;
            }
            Assert.Equal(id, Assert.Single(Get<ICustomerClientList>().getCustomerClientFilteredList(new CustomerClientSearchModel
            {
                Refractored = -1, CreditInsured = -1, ClientId = clientId, CustomerNo = number
            })).CustomerId);
        }

        /// <summary>
        /// Covers the customer queue: a partial match is kept unnumbered, its order listed,
        /// numbered on demand, and the order then deleted.
        /// </summary>
        [Fact]
        public void CustomerQueueNumbersANewOrderCustomerAndDeletesOrders()
        {
            string clientName = TestEnvironment.Unique("Client");
            int clientId = NewClient(clientName);
            string address = TestEnvironment.Unique("Queue Road ");
            CustomerDetailModel first = CustomerModel(TestEnvironment.Unique("Queue Cust "), Phone());
            first.Address1 = address;
            first.ClientId = clientId;
            Assert.Equal(1, Get<ICustomerDetail>().SaveClientCustomer(first).Status);
            // Same name and address, another phone: a partial match, kept unnumbered in the queue.
            CustomerDetailModel second = CustomerModel(first.CustomerName, Phone());
            second.Address1 = address;
            second.ClientId = clientId;
            ResponseModel queued = Get<ICustomerDetail>().SaveClientCustomer(second);
            // The queued customer has no number yet.
            Assert.Null(Get<ICustomerDetail>().GetCustomerByName(queued.Id).CustomerNo);

            int orderId;
            using (JALRINEXEntities db = Db())
            {
                // The queue lists orders rather than customers, so an order for the queued
                // customer is written directly.
                Order order = new Order { ClientId = clientId, CustomerId = queued.Id, OrderDate = DateTimeOffset.Now, OrderAmount = 800m, TermsId = 0, IsActive = true, CreatedBy = User };
                db.Set<Order>().Add(order);
                db.SaveChanges();
                orderId = order.Id;
            }
            // The entry is found by the order id and carries the client name and the partial-match
            // status.
            CustomerQueueModel entry = Assert.Single(Get<ICustomerQueue>().GetCustomerList(), x => x.Id == orderId);
            Assert.Equal(clientName, entry.ClientName);
            Assert.Equal("Name, Address and Zip partially matched", entry.CustomerStatus);

            // Creating the customer from the queue entry numbers it, links it and marks the order
            // sent.
            Assert.Equal(1, Get<ICustomerQueue>().CreateCustomer(new CustomerQueueModel { Id = orderId, OrdClientId = clientId, OrdCustomerId = queued.Id, CreatedBy = User }).Status);
            using (JALRINEXEntities db = Db())
            {
                CustomerDetail customer = db.Set<CustomerDetail>().Single(x => x.Id == queued.Id);
                Assert.Matches("^[0-9]{7}$", customer.CustomerNo);
                // Here the link code has a space before the hyphen, e.g. "X7K2 -" and the number,
                // unlike the order-screen path checked earlier.
                Assert.Equal(clientName.Substring(clientName.Length - 4).ToUpper() + " -" + customer.CustomerNo,
                    db.Set<CustomerClientRelationship>().Single(x => x.CustomerId == queued.Id).CustClientCode);
                Assert.Equal((int)GlobalEnums.OrderSentToIXRERIA.AlreadySent, db.Set<Order>().Single(x => x.Id == orderId).OrdSentToIXRERIA);
            }
            // A sent order no longer appears in the queue.
            Assert.DoesNotContain(Get<ICustomerQueue>().GetCustomerList(), x => x.Id == orderId);

            // Only the order is deleted; the empty customer list leaves customers alone.
            Get<ICustomerQueue>().deleteOrderList(new CustomerQueueDeleteModel { OrderIds = new[] { orderId }, CustomerIds = new int[0], DeletedBy = User });
            using (JALRINEXEntities db = Db())
            {
                // Deletion keeps the order row and sets IsActive false.
                Assert.False(db.Set<Order>().Single(x => x.Id == orderId).IsActive);
            }
        }

        /// <summary>
        /// Covers merging through maintenance: the duplicate's invoice and relationship move to the
        /// primary, the duplicate is deactivated, history is kept, and merging a customer into
        /// itself fails.
        /// </summary>
        [Fact]
        public void MaintenanceMergesTheDuplicateIntoThePrimaryCustomer()
        {
            int clientId = NewClient(TestEnvironment.Unique("Client"));
            int primary = NewCustomer(TestEnvironment.Unique("Primary "));
            int duplicate = NewCustomer(TestEnvironment.Unique("Duplicate "));
            Link(duplicate, clientId);
            int invoiceId = AddInvoice(clientId, duplicate, 400m, 0, TestEnvironment.Unique("INV"));
            // Exactly one maintenance type is offered; its value is a string that parses to the
            // type id.
            BaseLookup merge = Assert.Single(Get<ICustomerMaintenance>().GetTypeLookup());

            CustomerMaintenanceModel model = new CustomerMaintenanceModel { MaintenanceTypeId = int.Parse(merge.value), CreatedBy = User };
            model.CustomerMerge.PrimaryCustomerId = primary.ToString();
            model.CustomerMerge.DuplicateCustomerId = duplicate.ToString();
            model.CustomerMerge.ActionValue = 1;
            ResponseModel saved = Get<ICustomerMaintenance>().Save(model);
            Assert.True(saved.Status == (int)ResponseStatus.Success, saved.Message);
            using (JALRINEXEntities db = Db())
            {
                Assert.Equal(primary, db.Set<Invoice>().Single(x => x.Id == invoiceId).CustomerId);
                Assert.False(db.Set<CustomerDetail>().Single(x => x.Id == duplicate).IsActive);
                // The new client has one relationship, now owned by the primary.
                Assert.Equal(primary, db.Set<CustomerClientRelationship>().Single(x => x.ClientId == clientId).CustomerId);
                // The history row ties the maintenance id returned by Save to the duplicate.
                Assert.True(db.Set<CustomerMergeHistory>().Any(x => x.MaintenanceId == saved.Id && x.DuplicateCustomerId == duplicate));
            }

            // Primary and duplicate are now the same customer, which Save must refuse.
            model.CustomerMerge.DuplicateCustomerId = primary.ToString();
            Assert.Equal((int)ResponseStatus.Failure, Get<ICustomerMaintenance>().Save(model).Status);
        }

        [Fact]
        public void MergeScreenShowsTheCustomerInformationAndMerges()
        {
            // Covers the merge screen: customer information, a missing id, a merge and a refused
            // self-merge.
            int id = NewCustomer(TestEnvironment.Unique("Merge Cust "));
            CustomerMergeModel info = Get<ICustomerMerge>().GetCustomerInfo(id);
            Assert.Equal(id, info.CustomerId);
            Assert.Equal("9999999", info.RefactorCustomerNo);
            // The address joins Address1 and Address2 with a space, then city, state and zip after
            // commas.
            Assert.Equal("12 Elm Street Unit 4, Dallas, TX 75001", info.Address);
            // An unknown id returns null rather than an empty model.
            Assert.Null(Get<ICustomerMerge>().GetCustomerInfo(-1));

            int duplicate = NewCustomer(TestEnvironment.Unique("Merge Dup "));
            Assert.Equal((int)ResponseStatus.Success, Get<ICustomerMerge>().MergeCustomer(new CustomerMergeModel { PrimaryCustomerId = id.ToString(), DuplicateCustomerId = duplicate.ToString(), ActionValue = 1, CreatedBy = User }).Status);
            // After the merge the duplicate is no longer returned by id.
            Assert.Null(Get<ICustomerDetail>().GetCustomerByName(duplicate));
            // Merging a customer into itself fails.
            Assert.Equal((int)ResponseStatus.Failure, Get<ICustomerMerge>().MergeCustomer(new CustomerMergeModel { PrimaryCustomerId = id.ToString(), DuplicateCustomerId = id.ToString() }).Status);
        }
    }
}
