/*
 * Declares a parameterless entry point and a per-user method that takes one UserLiteModel, so a
 * single user can be processed on its own.
 */
using System.Net.Mail;
using System.Web;
using JALRINEX.Common;
using JALRINEX.Common.LogManager;
using JALRINEX.Models;
using AutoMapper;
using JALRINEX.Repository;

namespace JALRINEX.Business.Batch_Process
{
    public interface ISendPasswordExpirationReminder
    {
        void SendUserPasswordExpiration();
        void SendReminderMail(UserLiteModel user);
    }
}
