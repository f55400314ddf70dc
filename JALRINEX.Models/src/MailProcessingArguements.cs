/*
 * Holds the parts of one mail as plain strings: sender, recipients, subject, body and copy
 * addresses.
 */
namespace JALRINEX.Models
{    
    public class MailProcessingArguements
    {
        public string From { get; set; }
        public string To { get; set; }                        
        public string Subject { get; set; }                   
        public string Body { get; set; }
        public string CC { get; set; }
    }
}
