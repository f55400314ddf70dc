/*
 * Tests of staff users, client-portal logins, MFA rows, screen access, the audit trail and the
 * password-expiry batch job, each driven through the business services. Every service comes from
 * Get, which builds a fresh kernel per call, so a value written through one instance is read back
 * through another and must come from the database. Each test makes its own users and emails with
 * unique names, so it only meets its own rows even though the database and the local Maildir keep
 * everything from earlier runs. Mail checks read the delivered messages through Mails and assert
 * on their decoded text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Models;
using Xunit;

namespace JALRINEX.Tests
{
    /// <summary>Users, logins, MFA, screen access, the audit trail and the password-expiry reminder.</summary>
    public class UserTests
    {
        /// <summary>
        /// A new kernel per call means no service instance is shared across the steps of a test.
        /// </summary>
        private static T Get<T>()
        {
            return TestEnvironment.Get<T>();
        }

        /// <summary>A password of the 16 characters the password screens require.</summary>
        private static string NewPassword()
        {
            // Always 16 characters: "Pw" (2) plus 10 lowercase hex digits from the "N" format plus
            // "!Aa9" (4), so each password has upper case, lower case, a digit and a symbol.
            return "Pw" + Guid.NewGuid().ToString("N").Substring(0, 10) + "!Aa9";
        }

        /// <summary>A staff user made through the user-administration job.</summary>
        private static UserLiteModel NewUser(string password)
        {
            string login = TestEnvironment.Unique("u");
            // Checking the message rather than Status makes the test fail if the save takes the
            // update path, which answers "User Details Updated!..." instead.
            Assert.Equal("User Details Saved!...", Get<IUserAuthority>().Save(new UserLiteModel { Name = "Name " + login, UserName = login, Password = password, Email = login + "@example.test", Phone = "555", CreatedBy = 1 }).Message);
            // Save does not hand back the Id here, so the user is read back by its login; the
            // unique login makes Single match exactly one row.
            return Get<IUserAuthority>().GetUserList().Single(u => u.UserName == login);
        }

        /// <summary>The delivered messages naming the text, with quoted-printable soft breaks and '=' undone.</summary>
        private static List<string> Mails(string text)
        {
            // The filter is applied only after decoding, because a soft line break can split the
            // searched text and '=' arrives as "=3D". Soft breaks go first: "a=3D\nb" becomes
            // "a=\nb", whereas decoding "=3D" first would give "a=\nb" and then wrongly drop the
            // break, leaving "ab".
            return TestEnvironment.MailsWith("").Select(m => m.Replace("=\r\n", "").Replace("=\n", "").Replace("=3D", "=")).Where(m => m.Contains(text)).ToList();
        }

        private static ResponseModel Change(int id, string oldPassword, string newPassword)
        {
            // ConfirmPassword always equals NewPassword, so only the service's own rules decide
            // the result.
            return Get<IUserAuthority>().ChangePassword(new ChangePasswordModel { Id = id, OldPassword = oldPassword, NewPassword = newPassword, ConfirmPassword = newPassword });
        }

        [Fact]
        public void StaffLogin_AcceptsTheRightPasswordOnlyAndCarriesTheMFARow()
        {
            string password = NewPassword();
            UserLiteModel user = NewUser(password);
            // A wrong password gives null rather than an exception, and the two other lookups
            // below also reject a password that was never set.
            Assert.Null(Get<IUserAuthority>().GetLoginUser(user.UserName, password + "x"));
            Assert.Null(Get<IUserAuthority>().GetLoggedInUser(user.UserName, NewPassword()));
            Assert.False(Get<IUserAuthority>().DoesUserExist(user.UserName, NewPassword()));
            // With the login alone, the check passes on the upper-cased name, so the lookup
            // ignores case.
            Assert.True(Get<IUserAuthority>().DoesUserExist(user.UserName.ToUpper()));
            Assert.Equal(user.UserName, Get<IUserAuthority>().GetUser(user.Email).UserName);

            LogOnModel login = Get<IUserAuthority>().GetLoginUser(user.UserName, password);
            // A user made through the administration job logs in with the single role "Admin".
            Assert.Equal(new[] { "Admin" }, login.Roles);
            Assert.Equal(user.Id, login.Id);
            // Staff MFA rows carry a 40-character uppercase hex UniqueId and start out
            // unvalidated.
            Assert.Matches("^[0-9A-F]{40}$", login.userMFADetail.UniqueId);
            Assert.False(login.userMFADetail.IsValidated);
            Assert.Equal(user.Id, Get<IUserAuthority>().GetLoggedInUser(user.UserName, password).Id);

            // updateMFA is what flips IsValidated; GetUserByLoginId then shows the change and
            // returns the same Password string that was saved.
            Get<IUserAuthority>().updateMFA(user.Id);
            LogOnModel byLogin = Get<IUserAuthority>().GetUserByLoginId(user.UserName);
            Assert.True(byLogin.userMFADetail.IsValidated);
            Assert.Equal(password, byLogin.Password);
        }

        [Fact]
        public void StaffPasswordChangeAndReset_KeepEveryRuleAndTheHistory()
        {
            string first = NewPassword(), second = NewPassword(), third = NewPassword();
            UserLiteModel user = NewUser(first);

            Assert.Equal("Invalid old password.", Change(user.Id, NewPassword(), second).Message);
            Assert.Equal("Old password and new password should not same.", Change(user.Id, first, first).Message);
            Assert.Equal("Password should not be same as Name/User Id.", Change(user.Id, first, user.UserName).Message);
            // The minimum length is enforced by the model's validation attributes, not by
            // ChangePassword, so the validator is run directly on the model.
            ChangePasswordModel tooShort = new ChangePasswordModel { OldPassword = first, NewPassword = "short", ConfirmPassword = "short" };
            Assert.False(Validator.TryValidateObject(tooShort, new ValidationContext(tooShort), null, true));

            ResponseModel changed = Change(user.Id, first, second);
            Assert.Equal(1, changed.Status);
            Assert.Null(Get<IUserAuthority>().GetLoginUser(user.UserName, first));
            Assert.NotNull(Get<IUserAuthority>().GetLoginUser(user.UserName, second));
            // A successful change stamps LastLoginUpdateDate with the current time; the
            // five-minute window allows for run time. The expiry reminder test ages this same
            // column.
            Assert.True(Get<IUserAuthority>().GetUserList().Single(u => u.Id == user.Id).LastLoginUpdateDate > DateTimeOffset.Now.AddMinutes(-5));

            Assert.Equal(1, Change(user.Id, second, third).Status);
            // After changing first to second to third, going back to second is refused because the
            // service keeps a password history.
            ResponseModel reused = Change(user.Id, third, second);
            Assert.Equal(0, reused.Status);
            Assert.Contains("already used that password", reused.Message);

            // Reset checks the same history, so resetting to second is also refused, while a
            // never-used password passes.
            Assert.Equal(0, Get<IUserAuthority>().ResetLoginPassword(new UserPasswordModel { Id = user.Id, NewPassword = second }).Status);
            string fourth = NewPassword();
            Assert.Equal(1, Get<IUserAuthority>().ResetLoginPassword(new UserPasswordModel { Id = user.Id, NewPassword = fourth }).Status);
            Assert.NotNull(Get<IUserAuthority>().GetLoginUser(user.UserName, fourth));
            Assert.Null(Get<IUserAuthority>().GetLoginUser(user.UserName, third));
        }

        [Fact]
        public void UserAdministration_CreatesWithMFAAndCredentialsMailRefusesDuplicatesEditsAndDeletes()
        {
            string password = NewPassword();
            UserLiteModel user = NewUser(password);
            // The email is unique to this run, so exactly one credentials mail can match; it
            // carries the login and the password in the mail text.
            string mail = Assert.Single(Mails("To: " + user.Email));
            Assert.Contains("Subject: Login Credentials", mail);
            Assert.Contains("User Id: " + user.UserName, mail);
            Assert.Contains("Password: " + password, mail);
            Assert.NotNull(Get<IUserAuthority>().GetLoginUser(user.UserName, password).userMFADetail);

            // The upper-cased login is still refused, so the uniqueness check ignores case; the
            // email check below does the same.
            ResponseModel sameName = Get<IUserAuthority>().Save(new UserLiteModel { Name = "x", UserName = user.UserName.ToUpper(), Password = password, Email = TestEnvironment.Unique("e") + "@example.test" });
            Assert.Equal(0, sameName.Status);
            Assert.Contains("User with the name already exists", sameName.Message);
            ResponseModel sameEmail = Get<IUserAuthority>().Save(new UserLiteModel { Name = "x", UserName = TestEnvironment.Unique("u"), Password = password, Email = user.Email.ToUpper() });
            Assert.Contains("Email with the name already exists", sameEmail.Message);

            Assert.Contains(Get<IUserAuthority>().GetUsers(), u => u.Id == user.Id);
            Assert.Contains(Get<IUserAuthority>().getUsersLookUp(), l => l.text == user.Name && l.value == user.Id.ToString());
            Assert.Contains(Get<IUserAuthority>().GetUsersForLookup(), l => l.value == user.Id.ToString());
            Assert.Contains(Get<IUserAuthority>().GetClientUsers(), u => u.Id == user.Id);

            // Passing an Id sends Save down its update path, which needs no password and answers
            // with a different message.
            Assert.Equal("User Details Updated!...", Get<IUserAuthority>().Save(new UserLiteModel { Id = user.Id, Name = user.Name + " B", UserName = user.UserName, Email = user.Email }).Message);
            // No Id is given, yet the change shows up on user.Id, so UpdateUser finds the row by
            // something other than its Id.
            Get<IUserAuthority>().UpdateUser(new UserLiteModel { Name = user.Name + " C", UserName = user.UserName, Email = user.Email, Phone = "777" });
            UserLiteModel edited = Get<IUserAuthority>().GetUserDetail(user.Id);
            Assert.Equal(user.Name + " C", edited.Name);
            Assert.Equal("777", edited.Phone);
            // GetUserDetail never hands the password back.
            Assert.Null(edited.Password);

            // The row stays listed with ActiveText "False" and drops out of the lookup, and its
            // login stops working.
            Get<IUserAuthority>().deleteUserList(new DeleteBaseModel { Ids = new[] { user.Id } });
            Assert.DoesNotContain(Get<IUserAuthority>().GetUsersForLookup(), l => l.value == user.Id.ToString());
            Assert.Equal("False", Get<IUserAuthority>().GetUserList().Single(u => u.Id == user.Id).ActiveText);
            // For this sixteen-character password the admin list shows sixteen asterisks.
            Assert.Equal(new string('*', 16), Get<IUserAuthority>().GetAdminUsers().Single(u => u.Id == user.Id).Password);
            Assert.Null(Get<IUserAuthority>().GetLoginUser(user.UserName, password));
        }

        [Fact]
        public void ClientPortal_LoginPasswordAndMFAForALoginMadeFromAClientContact()
        {
            string company = TestEnvironment.Unique("Client Co ");
            // Only CompanyName is given; a client needs no master setup or approval for a contact
            // to get a portal login.
            int clientId = Get<IClientDetail>().Save(new ClientDetailModel { CompanyName = company, CreatedBy = 1 }).Id;
            string email = TestEnvironment.Unique("c") + "@example.test";
            int contactId = Get<IClientContact>().Save(new ClientContactModel { ClientId = clientId, FirstName = "Ann", LastName = "Lee", Email = email, CreatedBy = 1 }).Id;
            // Granting online access to the contact is what creates the login, and the test
            // expects exactly one afterwards even with IsActive false in the request.
            Get<IClientContact>().SelectorDeselectOnlineAccess(new[] { new ContactEmailSetupModel { ContactType = "ClientContacts", ContactId = contactId, ClientId = clientId, ContactName = "Ann Lee", ContactEmail = email, IsActive = false, CreatedBy = 1 } });

            LogOnModel made = Assert.Single(Get<IClientLogin>().GetUsersByLoginId(email));
            // The password is generated by the service, so it is read back from the new login
            // before it is used.
            string password = made.Password;
            Assert.Contains("Password: " + password, Assert.Single(Mails("To: " + email)));
            Assert.Null(Get<IClientLogin>().GetLoginUser(email, "x" + password));

            LogOnModel login = Get<IClientLogin>().GetLoginUser(email, password);
            Assert.Equal(new[] { "Client" }, login.Roles);
            Assert.Equal(clientId, login.ClientId);
            Assert.Equal(company, login.ClientName);
            // Client MFA rows use a different UniqueId from staff: the email, the configured
            // UniqueId setting and the password joined in that order.
            Assert.Equal(email + ConfigurationManager.AppSettings["UniqueId"] + password, login.userMFADetail.UniqueId);
            Assert.False(login.userMFADetail.IsValidated);
            Get<IClientLoginMFA>().UpdateMFA(login.Id);
            Assert.True(Get<IClientLoginMFA>().GetMFAList(login.Id).IsValidated);
            Assert.Equal(company, Get<IClientLogin>().GetClientUserDetail(login.Id).ClientName);
            // The online-user list masks the password with as many asterisks as it has characters.
            Assert.Contains((List<ClientLoginModel>)Get<IClientLogin>().GetOnlineUser(clientId).Data, u => u.Username == email && u.Password == new string('*', password.Length));

            string second = NewPassword();
            Assert.Equal("Invalid old password.", Get<IClientLogin>().ClientChangePassword(new ChangePasswordModel { Id = login.Id, OldPassword = second, NewPassword = second }).Message);
            Assert.Equal(1, Get<IClientLogin>().ClientChangePassword(new ChangePasswordModel { Id = login.Id, OldPassword = password, NewPassword = second }).Status);
            // Resetting to the current password is refused, as for staff.
            Assert.Equal(0, Get<IClientLogin>().ResetLoginPassword(new ClientLoginModel { Id = login.Id, NewPassword = second }).Status);
            string third = NewPassword();
            Assert.Equal(1, Get<IClientLogin>().ResetLoginPassword(new ClientLoginModel { Id = login.Id, NewPassword = third }).Status);
            // The reset mail is found by the new password, which appears in its text.
            Assert.Contains("Subject: User Change or Reset Password Email Notification", Assert.Single(Mails(third)));
            Assert.NotNull(Get<IClientLogin>().GetLoginUser(email, third));

            Get<IClientLogin>().DeleteClientLogin(new[] { login.Id });
            Assert.Null(Get<IClientLogin>().GetLoginUser(email, third));
        }

        [Fact]
        public void ScreenAccess_GrantsAndRevokesMenusAndGivesTheFlagsAndFirstView()
        {
            UserLiteModel user = NewUser(NewPassword());
            List<ScreenAccessModel> screens = Get<IScreenAccess>().GetScreenAccessByUserId(user.Id).ToList();
            // A fresh user starts with no screen checked.
            Assert.DoesNotContain(screens, s => s.IsChecked);
            long administration = screens.Single(s => s.ScreenName == "Administration").Id;
            // Country and State are matched under the Administration parent because screen names
            // alone need not be unique.
            long country = screens.Single(s => s.ScreenName == "Country" && s.ParentId == administration).Id;
            long state = screens.Single(s => s.ScreenName == "State" && s.ParentId == administration).Id;
            long runAndUpdate = screens.Single(s => s.ScreenName == "RunandUpdate").Id;

            Get<IScreenAccess>().SetScreenAccess(new List<long> { administration, country, state, runAndUpdate }, user.Id);
            // Both sides are sorted because the order of the returned ids is not asserted.
            Assert.Equal(new[] { administration, country, state, runAndUpdate }.OrderBy(x => x), Get<IScreenAccess>().GetScreenIdbyUser(user.Id).OrderBy(x => x));
            MenuAccessLiteModel flags = Get<IScreenAccess>().GetScreenAccessbyUser(user.Id);
            // Flags are 1 or 0; Home and Terms were not granted, so both read 0.
            Assert.Equal(new[] { 1, 1, 1, 0, 0 }, new[] { flags.Administration, flags.Administration_Country, flags.Administration_State, flags.Home, flags.Administration_Terms });
            // Flags whose names are longer than PostgreSQL's 63 characters, and alike in their first 63.
            Assert.Equal(1, flags.Maintenance_RefactorMaintenance_IXRERIACreditLinesReceiveFileandUpdate_RunandUpdate);
            // Only the RunandUpdate child was granted, so its parent flag stays 0; the two long
            // names must map to separate values.
            Assert.Equal(0, flags.Maintenance_RefactorMaintenance_IXRERIACreditLinesReceiveFileandUpdate);
            Assert.Equal(1, Get<IScreenAccess>().GetScreenAccessTopListbyUser(user.Id).Administration);
            // With both Country and State granted the first menu is "State"; once State is revoked
            // it becomes "Country". A header with nothing granted gives null.
            Assert.Equal("State", Get<IScreenAccess>().GetFirstAccessMenu("Administration", user.Id));
            Assert.Null(Get<IScreenAccess>().GetFirstAccessMenu("Home", user.Id));

            TreeViewItemModel tree = Get<IScreenAccess>().GetMenuList(user.Id);
            Assert.Equal("Menus", tree.displayText);
            Assert.True(tree.Childs.Single(n => n.displayText == "Administration").defaultState);

            // SetScreenAccess replaces the whole set, so leaving State out revokes it.
            Get<IScreenAccess>().SetScreenAccess(new List<long> { administration, country }, user.Id);
            Assert.Equal(0, Get<IScreenAccess>().GetScreenAccessbyUser(user.Id).Administration_State);
            Assert.Equal("Country", Get<IScreenAccess>().GetFirstAccessMenu("Administration", user.Id));
        }

        [Fact]
        public void UserNameCheck_FindsAUserByNameInAnyCase()
        {
            UserLiteModel user = NewUser(NewPassword());
            IUserValidation validation = Get<IUserValidation>();
            // This check matches the display Name, not the login, and ignores case.
            Assert.True(validation.DoesUserExist(user.Name.ToUpper()));
            Assert.False(validation.DoesUserExist(TestEnvironment.Unique("nobody")));
        }

        [Fact]
        public void AuditTrail_ListsPagesExportsAndLooksUpWhatASaveWrote()
        {
            UserLiteModel user = NewUser(NewPassword());
            string terms = TestEnvironment.Unique("Net");
            // CreatedBy is the fresh user, so the audit rows filtered by that user are exactly
            // this save's four inserts.
            Get<ITerms>().Save(new TermsModel { Name = terms, Days = 30, DiscountPercent = 1m, IsActive = true, CreatedBy = user.Id });
            // Index is a row offset, not a page number: sorted by Detail the four rows are Days,
            // DiscountPercent, IsActive, TermsName, and skipping 1 then taking 2 gives
            // DiscountPercent and IsActive, while page 1 of size 2 would have given IsActive and
            // TermsName.
            AuditTrailModel search = new AuditTrailModel { UserId = user.Id, AuditHeaderId = (int)GlobalEnums.AuditHeader.Administration_Terms, SortBy = "Detail asc", Index = 1, Length = 2, StartDate = DateTimeOffset.Now, EndDate = DateTimeOffset.Now };

            List<AuditTrailListModel> page = Get<IAuditTrail>().GetAuditTrailList(search).ToList();
            Assert.Equal(new[] { "DiscountPercent", "IsActive" }, page.Select(r => r.Detail));
            // Every row carries TotalRows, the count before paging, here 4.
            Assert.All(page, r => Assert.Equal(4, r.TotalRows));
            Assert.All(page, r => Assert.Equal(new object[] { "Administration Terms", "Administration Terms", "Insert", user.Name }, new object[] { r.Header, r.Screen, r.Action, r.UserName }));
            // Today's rows fall inside a range that starts and ends on today, but a range on
            // yesterday finds none.
            search.StartDate = search.EndDate = DateTimeOffset.Now.AddDays(-1);
            Assert.Empty(Get<IAuditTrail>().GetAuditTrailList(search));

            search.StartDate = search.EndDate = null;
            search.SortBy = null;
            // With no dates and no sort, the export returns all four rows in the order asserted
            // below; the Name property is recorded as "TermsName".
            ReportExportModel export = Get<IAuditTrailExport>().GetExportAuditTrailList(search);
            List<AuditDetailExportModel> rows = ((IEnumerable<object>)export.ReportData).Cast<AuditDetailExportModel>().ToList();
            Assert.Equal("rptAuditTrailDetails.rdlc", export.ReportName);
            Assert.Equal(terms, rows.Single(r => r.Detail == "TermsName").NewValue);
            Assert.Equal(new[] { "IsActive", "DiscountPercent", "Days", "TermsName" }, rows.Select(r => r.Detail));
            // ActionDate is a string that starts with the date as MM/dd/yyyy.
            Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), rows[0].ActionDate.Substring(0, 10));

            ResultModel lookups = Get<IAuditTrail>().GetLookUpsforAudiTrail();
            Assert.Contains((IEnumerable<BaseLookup>)lookups.Lookups["ScreenList"], l => l.text == "Administration Terms");
            Assert.Contains((IEnumerable<BaseLookup>)lookups.Lookups["UserList"], l => l.text == user.Name);
            Assert.Equal(new[] { "Administration Terms" }, Get<IAuditHeader>().getAuditHeaderLookUp((int)GlobalEnums.AuditHeader.Administration_Terms).Select(l => l.text));
            // Detail lookups for a header list its recorded property names, here in alphabetical
            // order.
            Assert.Equal(new[] { "Days", "DiscountPercent", "IsActive", "TermsName" }, Get<IAuditDetail>().getAuditDetailLookUp((int)GlobalEnums.AuditHeader.Administration_Terms).Select(l => l.text));
        }

        [Fact]
        public void PasswordExpiryReminder_MailsOnlyUsersInTheLastSevenDaysBeforeTheirPasswordExpires()
        {
            // Four users, keyed by how many days ago their password was last set.
            Dictionary<int, UserLiteModel> byAge = new[] { 172, 173, 180, 181 }.ToDictionary(days => days, days => NewUser(NewPassword()));
            using (JALRINEXEntities db = new JALRINEXEntities())
            {
                foreach (KeyValuePair<int, UserLiteModel> entry in byAge)
                {
                    // The age is written straight to the table, since no service sets a past
                    // LastLoginUpdateDate.
                    db.Set<User>().Single(u => u.Id == entry.Value.Id).LastLoginUpdateDate = DateTimeOffset.Now.AddDays(-entry.Key);
                }
                db.SaveChanges();
            }

            // The batch job is run by its registered name, as the batch program would run it.
            JALRINEX.Batch.Program.BatchProcesses["SendPasswordExpirationReminder"]();

            // A user 172 days in is eight days before expiry and one 181 days in is a day past it,
            // and neither is mailed. The subject filter skips the credentials mail sent to the
            // same address.
            Assert.Empty(Mails("To: " + byAge[172].Email).Where(m => m.Contains("Password Expiration Reminder")));
            Assert.Empty(Mails("To: " + byAge[181].Email).Where(m => m.Contains("Password Expiration Reminder")));
            string mail = Assert.Single(Mails("To: " + byAge[173].Email).Where(m => m.Contains("Subject: Password Expiration Reminder")));
            // The expiry date is the last change plus 180 days: 173 days ago plus 180 is 7 days
            // from now, and 180 days ago gives today.
            Assert.Contains("Dear " + byAge[173].Name + ",<br />Your password expires on " + DateTime.Now.AddDays(7).ToString("MM/dd/yyyy"), mail);
            Assert.Contains("expires on " + DateTime.Now.ToString("MM/dd/yyyy"), Assert.Single(Mails("To: " + byAge[180].Email).Where(m => m.Contains("Password Expiration Reminder"))));
        }
    }
}
