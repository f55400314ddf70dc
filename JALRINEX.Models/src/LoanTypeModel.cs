/*
 * A loan type record with three required text fields; each one fails validation when it is null,
 * empty or whitespace-only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class LoanTypeModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Loan Type")]
        [Required(ErrorMessage = "Please Enter Loan Type")]
        public string Type { get; set; }

        [DisplayName("Abbreviation")]
        [Required(ErrorMessage = "Please Enter Abbreviation")]
        public string TypeAbbreviation { get; set; }

        /// <summary>
        /// This is kept as a string, so leading zeros survive, and Required checks only that text
        /// is present, not that it is numeric.
        /// </summary>
        [DisplayName("SubLoan Number")]
        [Required(ErrorMessage = "Please Enter SubLoan Number")]
        public string SubLoanNumber { get; set; }
    }
}
