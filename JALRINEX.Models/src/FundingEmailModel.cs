/*
 * Holds the recipient and amount details used for a funding email.
 */
namespace JALRINEX.Models
{
    public class FundingEmailModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ContactName { get; set; }
        public string Email { get; set; }
        public decimal? Amount { get; set; }
        public string FeeType { get; set; }
    }
}
