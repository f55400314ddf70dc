using System.Text;

namespace JALRINEX.Models
{
    /// <summary>
    /// Details of one outgoing e-mail; the recipient, attachment and header members are arrays.
    /// </summary>
    public class EmailModel
    {
        /// <summary>
        /// Used to set FromAddress.
        /// </summary>
        public string FromAddress { get; set; }

        /// <summary>
        /// Used to set To Recipients.
        /// </summary>
        public string[] ToAddress { get; set; }

        /// <summary>
        /// Used to set CC Recipients.
        /// </summary>
        public string[] CC { get; set; }

        /// <summary>
        /// Used to set BCC Recipients.
        /// </summary>
        public string[] BCC { get; set; }

        /// <summary>
        /// Used to set Subject.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Used to set Attachment.
        /// </summary>
        public string[] Attachments { get; set; }

        /// <summary>
        /// Used to set Headers.
        /// </summary>
        public string[] HeaderName { get; set; }

        /// <summary>
        /// Used to set Header Value.
        /// </summary>
        public string[] HeaderValue { get; set; }

        /// <summary>
        /// Used to set Body of the Message.
        /// </summary>
        public StringBuilder Message { get; set; }
    }
}
