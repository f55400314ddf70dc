/*
 * Holds a minimal document record: an id and a file name with raw bytes.
 */
namespace JALRINEX.Models
{
    public class DocumentLiteModel
    {
        public int Id { get; set; }

        public string FileName { get; set; }

        public byte[] FileData { get; set; }
    }
}
