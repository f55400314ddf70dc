/*
 * A named document type that owns its Documents. They start as an empty set, so files can be added
 * at once.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class DocumentType:BaseEntity
    {
        public DocumentType()
        {
            this.Documents = new HashSet<Document>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Document> Documents { get; set; }
    }
}
