/*
 * Groups one credit decision record, a list of records and the batch they belong to for a single
 * view.
 */
using System.Collections.Generic;
namespace JALRINEX.Models
{
    public class CreditDecisionModel
    {
        public CreditDecisionModel()
        {
            creditDecisionRecord = new CreditDecisionRecordModel();
            batchProcess = new BatchProcessModel();
        }
        public CreditDecisionRecordModel  creditDecisionRecord { get; set; }
        /// <summary>
        /// Not created in the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public IList<CreditDecisionRecordModel> lstCreditDecisionRecord { get; set; }
        public BatchProcessModel batchProcess { get; set; }
    }
}
