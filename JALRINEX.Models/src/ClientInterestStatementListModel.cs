/*
 * One row of an interest statement: a date, optional client and sub loan ids, and nullable amounts
 * for advances, collections, adjustments, balance and interest.
 */
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
namespace JALRINEX.Models
{
    public class ClientInterestStatementListModel
    {


        public int Id { get; set; }

        public int? ClientId { get; set; }

        public int? SubLoanSetupId { get; set; }

        /// <summary>
        /// Kept as text, so the row shows the date as given and does no date parsing.
        /// </summary>
        [DisplayName("Date")]
        public string InterestDate { get; set; }

        [DisplayName("Advances")]
        public decimal? Advances { get; set; }

        [DisplayName("Collections")]
        public decimal? Collections { get; set; }

        [DisplayName("Adjustments")]
        public decimal? Adjustments { get; set; }

        [DisplayName("Loan Balance")]
        public decimal? LoanBalance { get; set; }

        [DisplayName("Interest Amount")]
        public decimal? InterestAmount { get; set; }
    }
}
