/*
 * Plain carrier of email delivery details for a client contact: login fields, recipient name and
 * addresses, an id, a numeric status and a message.
 */
namespace JALRINEX.Models
{
    public class ClientContactEmailModel
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public string RecipientsName { get; set; }
        public string Email { get; set; }
        public string CCEmail { get; set; }
        public int Id { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
    }
}
