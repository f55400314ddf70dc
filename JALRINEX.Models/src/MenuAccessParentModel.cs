/*
 * Holds one integer for each of 24 menu areas and pages, from Home through
 * Archive_AssignmentArchive. Nothing here says what the numbers mean or limits their range, and
 * every field starts at 0.
 */
namespace JALRINEX.Models
{
    public class MenuAccessParentModel
    {
        public int Home { get; set; }
        public int Approval { get; set; }
        public int Create { get; set; }
        public int Maintenance { get; set; }
        public int Administration { get; set; }
        public int User { get; set; }
        public int Archive { get; set; }
        public int Reports { get; set; }
        public int Audits { get; set; }
        public int ClientList { get; set; }
        public int ParticipantList { get; set; }
        public int MasterCustomerList { get; set; }
        public int ClientCustomerList { get; set; }
        public int TransactionReport { get; set; }
        public int LoanLedgerReport { get; set; }
        public int CustomerMerge { get; set; }
        /// <summary>
        /// The underscored properties use a top-level name, such as Create or Archive, as a prefix,
        /// but each is set on its own and nothing links it to that top-level value.
        /// </summary>
        public int Create_Client { get; set; }
        public int Create_Participant { get; set; }
        public int Create_Customer { get; set; }
        public int Create_CustomerClientRelationship { get; set; }
        public int Create_OrderSubmission { get; set; }
        public int Create_Assignment { get; set; }
        public int Archive_OrderArchive { get; set; }
        public int Archive_AssignmentArchive { get; set; }

    }
}
