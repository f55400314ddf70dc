/*
 * Extends IBusiness with two MFA members, each keyed by an integer user id.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IClientLoginMFA : IBusiness
    {
        ResponseModel UpdateMFA(int userId);

        UserMFADetail GetMFAList(int userId);
    }
}
