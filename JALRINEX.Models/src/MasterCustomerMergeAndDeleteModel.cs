using System;
using System.Web;

namespace JALRINEX.Models
{
    public class MasterCustomerMergeAndDeleteModel
    {
        /// <summary>
        /// Int16 caps the id at 32767, while CustomerId on the edit model is a full int.
        /// </summary>
        public Int16 CustomerID { get; set; }       
    }
}
