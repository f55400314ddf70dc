/*
 * Represents one document row in a grid: a selection flag, type id, file name, description and
 * date. The file content is held as a string, not as bytes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class DocumentGridModel
    {
       public int Id { get; set; }

        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        public int DocumentTypeId { get; set; }

        [DisplayName("File Name")]
        public string FileName { get; set; }

        public string FileData { get; set; }

        [DisplayName("Date (HD-2)")]
        public DateTimeOffset? DocumentDate { get; set; }

        [DisplayName("Description")]
        public string Description { get; set; }
    }
}
