/*
 * Request model carrying a selection of record ids together with a workflow rule id and a creator
 * id; its own validation rejects a missing or empty selection.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public  class RestoreContingentModel:IValidatableObject
    {
      
        public RestoreContingentModel()
        {
            this.Ids = new List<int>();
        }
        public List<int> Ids { get; set; }
        public int WorkFlowRuleId { get; set; }
        public int CreatedBy { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Returns an empty list when valid. Ids of null or an empty list yields one error with no
        /// member names, while a list such as {5} yields none.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
                      
            var results = new List<ValidationResult>();
            if (this.Ids==null ||(this.Ids.Count==0) )
            {
                results.Add(new ValidationResult("Please Select atleast One record"));

            }           

            return results;
        }
    }
}
