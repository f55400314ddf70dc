/*
 * Carries a single settable integer customer ID, with no other data or behavior.
 */
using System;
using System.Web;

namespace JALRINEX.Models
{
    public class MasterCustomerMergeAndDeleteModel
    {
        public int CustomerID { get; set; }       
    }
}
