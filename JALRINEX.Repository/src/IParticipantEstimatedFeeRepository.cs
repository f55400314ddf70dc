/*
 * Exposes a single parameterless call that updates participant estimated fees and returns an int.
 */
namespace JALRINEX.Repository
{
    public interface IParticipantEstimatedFeeRepository
    {
        int UpdateParticipantEstimatedFee();
    }
}
