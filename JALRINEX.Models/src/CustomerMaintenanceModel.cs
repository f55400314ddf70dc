/*
 * Form model holding a chosen maintenance action and a nested customer merge model that the
 * constructor builds, so CustomerMerge is non-null right after construction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{   
    public class CustomerMaintenanceModel : BaseModel
    {
        public CustomerMaintenanceModel()
        {
            this.CustomerMerge = new CustomerMergeModel();
        }
        public int Id { get; set; }

        /// <summary>
        /// The range starts at 1, so the default 0 or any negative value fails with "Please Select
        /// Action", while any positive id such as 3 passes.
        /// </summary>
        [DisplayName("Action (CM-1)")]
        [Range(1,int.MaxValue, ErrorMessage = "Please Select Action")]
        public int MaintenanceTypeId { get; set; }


        public CustomerMergeModel CustomerMerge { get; set; }
        
    }
}
