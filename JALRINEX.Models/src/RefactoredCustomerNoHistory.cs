/*
 * Entity recording one change of a customer number as an old and a new string, with creation audit
 * fields only.
 */
using System;

namespace JALRINEX.Models
{
    public class RefactoredCustomerNoHistory : BaseEntity
    {
        public int Id { get; set; }
        public string OldRefactoredCustomerNo { get; set; }
        public string NewRefactoredCustomerNo { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }

    }
}
