using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// IsIxreria is nullable, so a row may be neither IXRERIA nor the other kind.
    /// </summary>
    public class IxreriaAximListModel
    {
        public int Id { get; set; }

        public bool? IsIxreria { get; set; }
        public string DocumentType { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public DateTimeOffset CreatedOn { get; set; }

    }
}
