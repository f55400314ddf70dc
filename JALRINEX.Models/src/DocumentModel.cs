/*
 * Holds a document being added or edited. A description (shown as "Notes") and a file name are
 * both required, so the "attach document" message appears when FileName is empty. The file content
 * can be held as bytes in FileData or as text in FileDataString.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class DocumentModel:BaseModel
    {
        public int Id { get; set; }

        public int DocumentTypeId { get; set; }

        public int DocumentTypeValue { get; set; }

        [Required(ErrorMessage ="Please enter Description.")]
        [DisplayName("Notes")]

        public string Description { get; set; }

        [Required(ErrorMessage ="Please attach document.")]
        [DisplayName("Add New Document")]
        public string FileName { get; set; }

       

        public DateTimeOffset? FileDate { get; set; }

        public byte[] FileData { get; set; }

        public string FileDataString { get; set; }
    }
}
