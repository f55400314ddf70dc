/*
 * Emails a password-expiry reminder to client users whose expiry, counted as 180 days after their
 * last login update, falls within the coming week. The constructor wires the repositories into a
 * UserAuthority instance. SendUserPasswordExpiration then pulls the client users from it, checks
 * each user's dates and hands each match to SendReminderMail, which creates a new EmailServices
 * instance per call.
 */
using JALRINEX.Business.Batch_Process;
using JALRINEX.Business.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;

namespace JALRINEX.Business
{
    public class SendPasswordExpirationReminder : ISendPasswordExpirationReminder
    {
        /// <summary>
        /// Gets or sets the UserAuthority Repository.
        /// </summary>
        public IUserAuthorityRepository Repository { get; set; }
        /// <summary>
        /// Gets or sets the UserAuthority.
        /// </summary>
        public IUserAuthority userAuthority { get; set; }

        /// <summary>
        /// Gets or sets the UserMFA Repository.
        /// </summary>
        public IUserMFARepository MFARepository { get; set; }

        /// <summary>
        /// Gets or sets the UserPassword History Repository.
        /// </summary>
        public IUserPasswordHistoryRepository UserPasswordHistoryRepository { get; set; }
        
        public SendPasswordExpirationReminder()
        {
            this.Repository = new UserAuthorityRepository(MFARepository, UserPasswordHistoryRepository);
            MFARepository = new UserMFARepository();
            userAuthority = new UserAuthority(this.Repository,MFARepository);
        }

        public void SendUserPasswordExpiration()
        {
            var users = userAuthority.GetClientUsers();
            foreach (var user in users)
            {
                // Users with no recorded last login update are skipped and never reminded.
                if (user.LastLoginUpdateDate != null)
                {
                    DateTimeOffset passwordExpirationDate = user.LastLoginUpdateDate.Value.AddDays(180);
                    DateTimeOffset currentDate = DateTimeOffset.Now.Date;
                    // Both checks compare calendar dates only: with the update on day 0 the expiry
                    // is day 180, and a reminder goes out on each run from day 173 through day
                    // 180, after which this first check fails.
                    if (passwordExpirationDate.Date >= currentDate)
                    {
                        if (passwordExpirationDate.AddDays(-7).Date <= currentDate)
                        {
                            SendReminderMail(user);
                        }
                    }
                }
            }
        }

        public void SendReminderMail(UserLiteModel user)
        {
            EmailServices emailServices = new EmailServices();
            emailServices.SendPasswordReminderMail(user);
        }
    }
}
