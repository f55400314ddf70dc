/*
 * Lookup entity naming one kind of bank relationship. The constructor starts BankRelationships as
 * an empty HashSet, so the collection is non-null on a new instance.
 */
namespace JALRINEX.Models
{
    using System.Collections.Generic;

    public class BankRelationshipType: BaseEntity
    {
        public BankRelationshipType()
        {
            this.BankRelationships = new HashSet<BankRelationship>();
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<BankRelationship> BankRelationships { get; set; }
    }
}
