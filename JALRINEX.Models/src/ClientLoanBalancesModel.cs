/*
 * Pairs a client id with that client's loan balance.
 */
namespace JALRINEX.Models
{
    public class ClientLoanBalancesModel
    {
        public int ClientId { get; set; }
        public decimal ClientLoanBalance { get; set; }
    }
}
