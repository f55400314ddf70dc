/*
 * Row for exporting audit detail: module, property, client, screen, old and new values, action,
 * user and date. The DisplayName attributes give the captions.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AuditDetailExportModel
    {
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
        [DisplayName("Action Date")]
        public string ActionDate { get; set; }
        public int TotalRows { get; set; }
    }

}
