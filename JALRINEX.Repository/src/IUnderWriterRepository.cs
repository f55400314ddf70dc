/*
 * Int-keyed UnderWriter repository that adds save, a list of view models, the underwriters for a
 * source id, a lookup list, and a bool check over an id and a user id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IUnderWriterRepository : IRepository<UnderWriter, int>
    {
        void Save(UnderWriter UnderWriter);
        IEnumerable<UnderWriterModel> GetUnderWriterList();

        IEnumerable<UnderWriter> GetUnderWriterbySourceId(int sourceId);

        bool GetUserByID(int id, int userId);

        IEnumerable<BaseLookup> GetUnderWriterLookup();
    }
}
