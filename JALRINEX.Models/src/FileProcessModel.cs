/*
 * Pairs a processed file name with an error message for that file.
 */
namespace JALRINEX.Models
{
    public class FileProcessModel
    {
        public string FileName { get; set; }
        public string ErrorMessage { get; set; }
    }
}
