/*
 * Declares saving of ClientEligibility entries, one at a time or as a sequence, each returning an
 * int.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientEligibilityRepository
    {
        int Save(ClientEligibility clientInvoie);
        int Save(IEnumerable<ClientEligibility> clientInvoies);
    }    
}
