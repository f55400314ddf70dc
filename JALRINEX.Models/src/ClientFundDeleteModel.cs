/*
 * Defines the input for deleting client funding records. The request validates itself through
 * IValidatableObject and refuses a request with no selected records. Each selected record carries
 * range rules on its two ids.
 */
namespace JALRINEX.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    public class ClientFundDeleteModel : IValidatableObject
    {
        public List<ClientFundRecords> SelectedRecords { get; set; }

        public int UserId { get; set; }

        public bool IsActive { get; set; }
        /// <summary>
        /// Returns an empty list when the request is valid and one error otherwise. The null check
        /// comes first, so Count() is never called on a null list. A null list and an empty list
        /// both yield the same single message.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var errors = new List<ValidationResult>();
            if (SelectedRecords == null || SelectedRecords.Count() == 0)
            {
                errors.Add(new ValidationResult("Please Select atleast One record"));
            }
            return errors;
        }
    }

    public class ClientFundRecords
    {
        /// <summary>
        /// RangeAttribute lets null through, so a missing Id passes while 0 or any negative value
        /// fails with this message. For example, Id 0 fails and Id 7 passes.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Funding Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Same rule as Id: null passes, and any value below 1 fails.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Maintenance Id")]
        public int? MaintenanceId { get; set; }
    }

}
