/*
 * Describes one audit trail row for display, with a name and an id for the module, property,
 * client, screen and user. It also holds the search criteria and menu access data for the screen.
 * The constructor creates both nested objects, and their private setters let other code change
 * their contents but not replace them.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class AuditTrailListModel : SearchDetail
    {
        public AuditTrailListModel()
        {
            this.AuditTrailSearch = new AuditTrailModel();
            this.MenuAccessLite = new MenuAccessLiteModel();
        }

        public long? Id { get; set; }

        [DisplayName("Module")]
        public string Header { get; set; }
        public int HeaderId { get; set; }

        [DisplayName("Property")]
        public string Detail { get; set; }
        public int DetailId { get; set; }

        [DisplayName("Client")]
        public string Client { get; set; }

        public string CustomerName { get; set; }

        public int? ClientId { get; set; }

        [DisplayName("Screen")]
        public string Screen { get; set; }

        public long ScreenId { get; set; }

        [DisplayName("New Value")]
        public string NewValue { get; set; }

        [DisplayName("Old Value")]
        public string OldValue { get; set; }

        [DisplayName("Action")]
        public string Action { get; set; }

        [DisplayName("User")]
        public string UserName { get; set; }
        public int UserId { get; set; }

        /// <summary>
        /// ActionDate is not nullable, so a row that never sets it reads as
        /// DateTimeOffset.MinValue.
        /// </summary>
        [DisplayName("Action Date")]
        public DateTimeOffset ActionDate { get; set; }

        public AuditTrailModel AuditTrailSearch { get; private set; }

        /// <summary>
        /// This MenuAccessLite is a separate instance from the one AuditSetupModel creates for
        /// itself.
        /// </summary>
        public MenuAccessLiteModel MenuAccessLite { get; private set; }

        public int TotalRows { get; set; }
    }
}
