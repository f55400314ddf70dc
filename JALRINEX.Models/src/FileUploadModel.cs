/*
 * Carries an upload's length, content type, name, InputStream text and full path, with no
 * validation.
 */
namespace JALRINEX.Models
{
    public class FileUploadModel
    {
        public int ContentLength { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public string InputStream { get; set; }
        public string FullPath { get; set; }
    }
}
