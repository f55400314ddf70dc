/*
 * Carries two ClientListModel sequences, one for clients and one for sub-loans. Neither is
 * initialized, so both start null.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientListLiteModel
    {
        public IEnumerable<ClientListModel> ClientList { get; set; }

        public IEnumerable<ClientListModel> SubloanList { get; set; }

    }
}
