/*
 * Grid server-processing request that adds a CustomerId to limit it to one customer.
 */
using System.ComponentModel.DataAnnotations;

using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class CustomerNameandAddressRequestModel : GridServerProcessingModel
    {
        public int CustomerId { get; set; }
    }
}
