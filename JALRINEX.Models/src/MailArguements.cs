/*
 * Carries one mail request: the receiver's name, a To address, the message text and a send option.
 */
namespace JALRINEX.Models
{    
    public class MailArguements
    {            
        public string ReceiverName { get; set; }        
        public string To { get; set; }  
        public string Message { get; set; }
        public GlobalEnums.MailSendOptions MailSendOptions { get; set; }
    }
}
