/*
 * Supports the NOA report. NOAReportModel carries the grid search filters with a default date
 * range, and NOAReportListModel is one result row that also embeds a search model and a notes
 * model. NOANotesModel holds one note's details, and NOAReportResponseModel types the grid
 * response to NOA rows.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class NOAReportListModel : SearchDetail
    {
        /// <summary>
        /// Creating a row also runs the NOAReportModel constructor, so each row's NOASearch gets
        /// its own current-month dates and NOANotes starts non-null.
        /// </summary>
        public NOAReportListModel()
        {
            NOASearch = new NOAReportModel();
            NOANotes = new NOANotesModel();

        }
        public NOAReportModel NOASearch { get; set; }
        public NOANotesModel NOANotes { get; set; }
        public int? ClientId { get; set; }
        public int? CustomerId { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Date Created")]
        public DateTimeOffset? DateCreated { get; set; }
        [DisplayName("Date Sent")]
        public DateTimeOffset? DateSent { get; set; }
        [DisplayName("Date Completed")]
        public DateTimeOffset? DateCompleted { get; set; }
        public string  Type { get; set; }
        public int TypeId { get; set; }
        public string Notes { get; set; }
        [DisplayName("View Notes")]
        public string NotesString { get; set; }
        public string EnteredBy { get; set; }
    }

    public class NOAReportModel : GridServerProcessingModel
    {
        public NOAReportModel()
        {
            // The month start is built from the local clock's year and month at midnight, so a
            // call partway through a month covers the first of that month up to the present
            // moment. EndDate reads the clock a second time.
            var _date = DateTimeOffset.Now;
            this.StartDate = new DateTime(_date.Year, _date.Month, 1);
            this.EndDate = DateTimeOffset.Now;
        }
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        /// <summary>
        /// CustomerId is a string here, while ClientId is an int.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        public int Type { get; set; }
        [DisplayName("Start Date")]
        public DateTimeOffset StartDate { get; set; }
        [DisplayName("End Date")]
        public DateTimeOffset EndDate { get; set; }
        public string reportType { get; set; }
    }
    public class NOANotesModel
    {
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Date Created")]
        public DateTimeOffset? DateCreated { get; set; }
        public string Notes { get; set; }
        [DisplayName("Entered By")]
        public string EnteredBy { get; set; }
    }
    public class NOAReportResponseModel : SearchResponse<NOAReportListModel>
    {
    }
}
