/*
 * Saves a customer note, returning a long, and lists the notes of one customer.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerNotesRepository
    {
        long Save(CustomerNote not);

        IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId);       
    }
}
