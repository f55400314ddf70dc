/*
 * Holds the chosen maintenance action and one nested model per action kind, all created in the
 * constructor so none starts null.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class RefactorMaintenanceModel
    {
        public RefactorMaintenanceModel()
        {
            BatchStatus = new BatchProcessModel();
            IXRERIACreditLineChanges = new IXRERIACreditLineChangesModel();
            BatchOrderTransmission = new BatchOrderTransmissionModel();
            CreditDecisionUpdate = new CreditDecisionUpdateModel(); 
        }
        public int Id { get; set; }

        /// <summary>
        /// The int defaults to 0, so submitting with no action chosen, or with 0, fails Range(1,
        /// ...) with "Please Select Action".
        /// </summary>
        [DisplayName("Action (RM-1)")]
        [Range(1,int.MaxValue,ErrorMessage ="Please Select Action")]
        public int MaintenanceTypeId { get; set; }
        
        public IXRERIACreditLineChangesModel IXRERIACreditLineChanges { get; set; }
        public BatchProcessModel BatchStatus { get; set; }
        public BatchOrderTransmissionModel BatchOrderTransmission { get; set; }
        public CreditDecisionUpdateModel CreditDecisionUpdate { get; set; }
    }
}
