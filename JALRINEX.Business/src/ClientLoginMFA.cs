/*
 * Forwards per-user MFA operations to the MFA repository. UpdateMFA returns the same
 * Deleted-status response, with Id 0 and a user-deleted message, whenever the repository call
 * returns.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ClientLoginMFA : BaseBusiness, IClientLoginMFA
    {
        public IClientLoginMFARepository MFARepository { get; set; }

        public ClientLoginMFA(IClientLoginMFARepository mfaRepository)
        {
            MFARepository = mfaRepository;
        }

        public ResponseModel UpdateMFA(int userId)
        {
            MFARepository.UpdateMFA(userId);
            return new ResponseModel()
            {
                Id = 0,
                Message = "User " + JALRINEXResources.Deleted,
                Status = (int)ResponseStatus.Deleted,
            };
        }

        public UserMFADetail GetMFAList(int userId)
        {
            return MFARepository.GetMFAList(userId);
        }
    }
}
