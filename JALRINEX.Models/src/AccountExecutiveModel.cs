/*
 * Form model for choosing the user behind an account executive. Name is a plain display field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AccountExecutiveModel : BaseModel
    {
        public int Id { get; set; }
        /// <summary>
        /// The range starts at 1, so the default 0 for an unselected user fails validation with
        /// this message.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select a User")]
        [DisplayName("User")]
        public int UserId { get; set; }

        public string Name { get; set; }
    }
}
