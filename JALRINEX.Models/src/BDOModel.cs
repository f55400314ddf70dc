/*
 * Form model for a BDO record tied to a source; Range rejects a SourceId of 0 or less, and BDOName
 * is required before the form validates.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class BDOModel : BaseModel
    {
        public int Id { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Select a Source")]
        [DisplayName("Source")]
        public int SourceId { get; set; }

        [Required(ErrorMessage = "Please Enter BDO Name")]
        [DisplayName("BDO Name")]
        public string BDOName { get; set; }

        [DisplayName("Source Name")]
        public string SourceName { get; set; }
    }
}
