/*
 * Declares a single parameterless update over client estimated fees that returns an int result.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientEstimatedFeeRepository
    {
        int UpdateClientEstimatedFee();
    }    
}
