/*
 * Groups one assignment's detail record with its invoices and approver actions, so all three
 * travel as one object.
 */
using System.Collections.Generic;


namespace JALRINEX.Models
{
    public class AssignmentLiteModel
    {
        /// <summary>
        /// AssignmentDetail is created here, so it is never null after construction. InvoiceList
        /// and ApproverDetail stay null until a caller assigns them.
        /// </summary>
        public AssignmentLiteModel()
        {
            AssignmentDetail = new AssignmentDetailModel();
        }
        public AssignmentDetailModel AssignmentDetail { get; set; }
        public IEnumerable<InvoiceModel> InvoiceList { get; set; }
        public IEnumerable<ApproverActionsModel> ApproverDetail { get; set; }
    }

}
