using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Ninject;
using Xunit;

// The tests share one database, the Maildir and the report folders: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JALRINEX.Tests
{
    /// <summary>
    /// Runs the tests from the checkout root, where the settings' relative folders lie, with the
    /// kernel built by the start. The local servers are started by scripts/test.sh.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Root;

        static TestEnvironment()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "JALRINEX.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            Root = dir;
            Environment.CurrentDirectory = Root;
            // The tests record their work as user 1; making that user first keeps every approver a later test makes
            // another user, whichever test runs first on a fresh database.
            if (!Get<IUserAuthority>().GetUserList().Any(u => u.Id == 1))
            {
                NewUser();
            }
        }

        public static IKernel CreateKernel()
        {
            Environment.CurrentDirectory = Root;
            return JALRINEX.Batch.Program.CreateKernel();
        }

        /// <summary>A new instance per call, as the web host resolves one per request.</summary>
        public static T Get<T>()
        {
            return CreateKernel().Get<T>();
        }

        /// <summary>A name no earlier run has used, for rows whose names must be unique.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A staff user made through the user-administration job (IUserAuthority.Save), read back from its list.</summary>
        public static UserLiteModel NewUser()
        {
            string login = Unique("u");
            Assert.Equal(1, Get<IUserAuthority>().Save(new UserLiteModel { Name = "Staff " + login, UserName = login, Password = "Pw!" + login, Email = login + "@example.test", CreatedBy = 1 }).Status);
            return Get<IUserAuthority>().GetUserList().Single(u => u.UserName == login);
        }

        /// <summary>
        /// A client made through the client setup jobs: IClientDetail.Save, IMasterClientSetup.Save (which also makes
        /// its master loan) and, when approve is set, the final approval (IApproval.SaveFinal).
        /// </summary>
        public static int NewClient(string name, string clientNo, bool approve, int underWriter = 1, int masterLoanType = (int)GlobalEnums.SubLoanType.Receivable, decimal creditLimit = 250000m, decimal shortPayRule = 5m)
        {
            ResponseModel saved = Get<IClientDetail>().Save(new ClientDetailModel
            {
                CompanyName = name, ContactName = "Pat Doe", Designation = "CFO", Address = "1 Main St", City = "Austin",
                State = "TX", Zip = "78701", Phone = "512-555-0100", Email = "pat@example.com",
                Source = 1, UnderWriter = underWriter, BDOId = 1, IsActive = true, CreatedBy = 1
            });
            Assert.Equal(1, saved.Status);
            Assert.Equal(1, Get<IMasterClientSetup>().Save(new MasterClientSetupModel
            {
                ClientId = saved.Id, PreviousFactor = "none", LOI = 1, UCCDate = DateTimeOffset.Now.Date,
                UCCExpirationDate = DateTimeOffset.Now.Date.AddYears(5), Verification = "Full", Volume = 1000000m,
                FFRiskRating = 3m, AvgInvSize = 5000m, ClientCreditLimit = creditLimit, Industry = 1, TaxGaurd = 0,
                TaxGaurdAmount = 0m, TaxGaurdDate = DateTimeOffset.Now.Date, MasterLoanType = masterLoanType,
                AdvanceRate = 80m, ShortPayRule = shortPayRule, Ineligibility = 0m, ClientNo = clientNo,
                ContractDate = DateTimeOffset.Now.Date, MaturityDate = DateTimeOffset.Now.Date.AddYears(1), Term = 12,
                RenewalNotice = 60, IndexRefID = "IDX", UniqueID = name, IsActive = true, CreatedBy = 1
            }).Status);
            if (approve)
            {
                Get<IApproval>().SaveFinal(new ApprovalModel { Ids = new[] { saved.Id }, CreatedBy = 1, IsActive = true });
            }
            return saved.Id;
        }

        /// <summary>The master loan the client's master setup made.</summary>
        public static int MasterLoanId(int clientId)
        {
            using (JALRINEXEntities db = new JALRINEXEntities())
            {
                return db.Set<SubLoanSetup>().Single(x => x.ClientId == clientId && x.IsMasterLoan).Id;
            }
        }

        /// <summary>The Update row the audit trail screen lists under the header for the user's change of the property.</summary>
        public static AuditTrailListModel AuditUpdate(GlobalEnums.AuditHeader header, int userId, string property)
        {
            return AuditTrail(header, userId).Single(x => x.Action == "Update" && x.Detail == property);
        }

        /// <summary>The rows the audit trail screen lists under the header for the user's changes.</summary>
        public static IEnumerable<AuditTrailListModel> AuditTrail(GlobalEnums.AuditHeader header, int userId)
        {
            return Get<IAuditTrail>().GetAuditTrailList(new AuditTrailModel { AuditHeaderId = (int)header, UserId = userId, Index = 0, Length = 100000, SortBy = "Id" });
        }

        /// <summary>The raw text of every message the local SMTP server delivered that names the text given.</summary>
        public static List<string> MailsWith(string text)
        {
            string dir = Path.Combine(Root, ".local", "maildir", "new");
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).Select(File.ReadAllText).Where(m => m.Contains(text)).ToList()
                : new List<string>();
        }
    }
}
