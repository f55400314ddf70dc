using System;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Unit of work over one context: SaveChanges writes everything the repositories of that
    /// context have created, updated or deleted. Disposing it disposes the context, unless the
    /// caller keeps the context for further use.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        #region Fields

        private readonly DbContext context;
        private readonly bool keepContext;
        private readonly bool isBulk;
        private readonly bool autoDetectChanges;
        private readonly bool validateOnSave;

        #endregion Fields

        #region constructors

        /// <summary>
        /// isBulk turns off automatic change detection and validation while this unit of work
        /// lives, so that saving many rows at once does not scan the whole context for each one.
        /// </summary>
        public UnitOfWork(DbContext context, bool keepContext = false, bool isBulk = false)
        {
            this.context = context;
            this.keepContext = keepContext;
            this.isBulk = isBulk;
            this.autoDetectChanges = context.Configuration.AutoDetectChangesEnabled;
            this.validateOnSave = context.Configuration.ValidateOnSaveEnabled;
            if (isBulk)
            {
                context.Configuration.AutoDetectChangesEnabled = false;
                context.Configuration.ValidateOnSaveEnabled = false;
            }
        }

        #endregion constructors

        #region Methods

        public void SaveChanges()
        {
            if (this.isBulk)
            {
                this.context.ChangeTracker.DetectChanges();
            }
            this.context.SaveChanges();
        }

        public void Dispose()
        {
            if (this.isBulk)
            {
                this.context.Configuration.AutoDetectChangesEnabled = this.autoDetectChanges;
                this.context.Configuration.ValidateOnSaveEnabled = this.validateOnSave;
            }
            if (!this.keepContext)
            {
                this.context.Dispose();
            }
        }

        #endregion Methods
    }
}
