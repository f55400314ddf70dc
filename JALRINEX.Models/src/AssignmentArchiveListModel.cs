/*
 * Defines an archived-assignment search filter and the list row that embeds it. The filter carries
 * client, number, date-range and dollar-range values along with grid paging, ordering and search
 * parts. The row extends SearchDetail with assignment and invoice columns, and builds its own
 * filter and menu-access model when constructed.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class AssignmentArchiveSearchModel
    {
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Assignment No.")]
        public string AssignmentNumber { get; set; }
        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }
        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }
        [DisplayName("From")]
        public decimal? FromDollar { get; set; }
        [DisplayName("To")]
        public decimal? ToDollar { get; set; }
        public string reportType { get; set; }
        //DataTable Specific
        public int Draw { get; set; }
        /// <summary>
        /// Start and Length are plain ints, so a request that leaves them out binds to 0; Columns,
        /// Order and Search stay null unless supplied.
        /// </summary>
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
    }

    public class AssignmentArchiveListModel : SearchDetail
    {
        public AssignmentArchiveListModel()
        {
            AssignmentArchiveSearch = new AssignmentArchiveSearchModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public int Id { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        /// <summary>
        /// ClientId shares the Client Name label with ClientName, so both render under the same
        /// header.
        /// </summary>
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Document Type")]
        public string DocTypename { get; set; }
        [DisplayName("PO Number")]
        public string PONumber { get; set; }
        [DisplayName("Terms")]
        public string TermsName { get; set; }
        /// <summary>
        /// Eligibility is a bool here, unlike the int Eligibility of ARAgingSearchModel, which
        /// starts at -1.
        /// </summary>
        [DisplayName("Eligibility")]
        public bool Eligibility { get; set; }
        [DisplayName("Ineligible Code")]
        public string IneligibleCode { get; set; }
        [DisplayName("Amount")]
        public decimal Amount { get; set; }
        [DisplayName("Assignment No.")]
        public string AssignmentNumber { get; set; }
        [DisplayName("Assignment Date")]
        public DateTimeOffset? AssignmentDate { get; set; }
        [DisplayName("Due Date")]
        public DateTimeOffset? DueDate { get; set; }
        /// <summary>
        /// Both nested models have private setters and are created in the constructor, so outside
        /// code can change their members but cannot swap the instances.
        /// </summary>
        public AssignmentArchiveSearchModel AssignmentArchiveSearch { get; private set; }
        public MenuAccessLiteModel MenuAccessLite { get; private set; }
    }

}
