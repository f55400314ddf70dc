using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Search and grid paging input shared by transaction lists, reports and archives.
    /// </summary>
    public class TransactionFilterModel
    {
        /// <summary>
        /// Ids default to 0, while RecourseId and GroupCode default to -1; callers test against
        /// these values.
        /// </summary>
        public TransactionFilterModel()
        {
            // Participants are shown unless the caller turns this off.
            IncludeParticipants = true;
            ClientId = 0;
            TransactionTypeId = 0;
            SubLoanSetupId = 0;
            ParticipantId = 0;
            FeeTypeId = 0;
            SubTypeId = 0;
            RecourseId = -1;
            GroupCode = -1;
        }

        [DisplayName("Client Name")]
        public int? ClientId { get; set; }

        [DisplayName("Trans. Type")]
        public int? TransactionTypeId { get; set; }

        [DisplayName("Sub Loan Type")]
        public int? SubLoanSetupId { get; set; }

        [DisplayName("Start Date")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        [DisplayName("Amount From")]
        public decimal? FromAmount { get; set; }

        [DisplayName("Amount To")]
        public decimal? ToAmount { get; set; }

        [DisplayName("Participant")]
        public int? ParticipantId { get; set; }

        [DisplayName("Include Participants")]
        public bool IncludeParticipants { get; set; }

        [DisplayName("Fee Type")]
        public int? FeeTypeId { get; set; }

        [DisplayName("Sub")]
        public int? SubTypeId { get; set; }

        [DisplayName("Assignment No")]
        public string AssignmentNo { get; set; }

        [DisplayName("Archive")]
        public bool IsArchive { get; set; }

        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }

        public String reportType { get; set; }

        /// <summary>
        /// Lets the caller ask for the lookup lists along with the results.
        /// </summary>
        public bool GetLookUps { get; set; }

        [DisplayName("Group")]
        public int GroupCode { get; set; }

        #region Datatable and Pagination params

        /// <summary>
        /// Draw counter. This is used by DataTables to ensure that the Ajax returns from server-side 
        /// processing requests are drawn in sequence by DataTables (Ajax requests are asynchronous and 
        /// thus can return out of sequence).
        /// </summary>
        public int Draw { get; set; }

        /// <summary>
        /// Start point in the current data set.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Number of records that the table can display in the current draw. 
        /// It is expected that the number of records returned will be equal to this number, unless the server has fewer records to return.
        /// Note that this can be -1 to indicate that all records should be returned (although that negates any benefits of server-side processing!)
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Individual column ordering request.
        /// The array has a given size equal to the number of orderable columns in the thead section of the DataTable. 
        /// For each ordered spec there is the index of the column being ordered and the ordering direction.
        /// </summary>
        public GridServerProcess.ColumnRequestItem[] Columns { get; set; }

        /// <summary>
        /// Individual column ordering request. 
        /// The array has a given size equal to the number of orderable columns in the thead section of the DataTable. 
        /// For each ordered spec there is the index of the column being ordered and the ordering direction.
        /// </summary>
        public GridServerProcess.OrderRequestItem[] Order { get; set; }

        /// <summary>
        /// Global search value. To be applied to all columns which have searchable as true.
        /// </summary>
        public GridServerProcess.SearchRequestItem Search { get; set; }

        #endregion Datatable params
    }
}
