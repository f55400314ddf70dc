/*
 * Two classes of the same shape: an id plus document type, file date and file name, all kept as
 * strings.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CreditDecisionUpdateModel
    {
        public int Id { get; set; }
        public string DocumentType { get; set; }
        public string FileDate { get; set; }
        public string FileName { get; set; }

    }

    public class BatchOrderTransmissionModel
    {
        public int Id { get; set; }
        public string DocumentType { get; set; }
        public string FileDate { get; set; }
        public string FileName { get; set; }
    }
}
