namespace JALRINEX.Repository
{
    #region NameSpaces
    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;
    using System.Data.SqlClient;
    using System.Linq;
    #endregion

    public class UnderWriterRepository : EntityFrameworkRepository<UnderWriter, int>, IUnderWriterRepository
    {
        #region Properties
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public UnderWriterRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion


        #region Save
        /// <summary>
        /// save the UnderWriter info entered by the user.
        /// </summary>
        /// <param name="UnderWriter">The UnderWriter information.</param>
        public void Save(UnderWriter UnderWriter)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // Id above 0 updates the existing underwriter; otherwise a new one is inserted.
                if (UnderWriter.Id > 0)
                {
                    base.Update(UnderWriter);
                }
                else
                {
                    base.Create(UnderWriter);
                }

                unitOfWork.SaveChanges();
            }
        }

        #endregion

        #region Index
        /// <summary>
        /// Get UnderWriter list with the user names
        /// </summary>
        /// <returns></returns>
        public IEnumerable<UnderWriterModel> GetUnderWriterList()
        {
            // The inner join leaves out underwriters whose UserId matches no user.
            return from UnderWriter in Entities.Set<UnderWriter>()
                   join user in Entities.Set<User>() on UnderWriter.UserId equals user.Id
                   select new UnderWriterModel
                   {
                       Id = UnderWriter.Id,
                       UserId = UnderWriter.UserId,
                       Name = user.Name
                   };

        }

        #endregion

        #region GetUserName
        /// <summary>
        /// Check whether the user is already an UnderWriter
        /// </summary>
        /// <param name="id">id of the UnderWriter entered.</param>        
        /// <param name="userId">User id to be validated</param>                
        /// <returns>true if an UnderWriter with the user exists</returns>
        public bool GetUserByID(int id, int userId)
        {
            // An id of 0 means a new underwriter, so any underwriter already using the user counts
            // as a duplicate. For an existing one, its own row is excluded so it can be saved
            // again without tripping the check.
            if (id == 0)
            {
                return Entities.Set<UnderWriter>().Any(x => x.UserId.Equals(userId));
            }
            else
            {
                return Entities.Set<UnderWriter>().Where(x => x.Id != id).Any(x => x.UserId.Equals(userId));
            }
        }

        #endregion

        #region GetUnderWriterbySourceId


        /// <summary>
        /// Get UnderWriter by sourceId
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public IEnumerable<UnderWriter> GetUnderWriterbySourceId(int sourceId)
        {
            // Matches sourceId against UserId, not against the underwriter's Id.
            return Entities.Set<UnderWriter>().Where(x => x.UserId.Equals(sourceId));
        }
        #endregion

        #region GetLookups
        /// <summary>
        /// Get LookupModel for UnderWriter list
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BaseLookup> GetUnderWriterLookup()
        {
            return from underWriter in Entities.Set<UnderWriter>()
                   join user in Entities.Set<User>() on underWriter.UserId equals user.Id
                   select new BaseLookup
                   {
                       // StringConvert runs in SQL, because ToString cannot be translated by LINQ
                       // to Entities; it left-pads to ten characters, so the value must be
                       // trimmed, turning "        42" into "42".
                       value = (SqlFunctions.StringConvert((decimal?)underWriter.Id).Trim()),
                       text = user.Name
                   };
        }

        #endregion

    }
}
