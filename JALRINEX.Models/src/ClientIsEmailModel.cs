/*
 * Pairs a client id with a flag named IsNotEmail.
 */
namespace JALRINEX.Models
{
    public class ClientIsEmailModel
    {
        public int ClientId { get; set; }

        public bool IsNotEmail { get; set; }
    }
}
