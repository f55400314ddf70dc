/*
 * Declares listing a master customer's notes by customer id and adding one note.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IMasterCustomerNotes
    {

        IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId);

        ResponseModel AddNotesForCustomer(MasterCustomerNotesModel note);
    }
}
