namespace JALRINEX.Repository
{
    #region NameSpaces
    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    #endregion

    /// <summary>
    /// Repository for a client's owners and officers; each instance owns its own JALRINEX context
    /// and shares it with the base class through DbContext.
    /// </summary>
    public class OwnerInfoRepository : EntityFrameworkRepository<OwnerInfo, int>, IOwnerInfoRepository
    {
        #region Properties
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public OwnerInfoRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }
        #endregion

        public int Save(OwnerInfo OwnerInfo)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // Id above 0 updates an existing owner; otherwise a new one is inserted.
                if (OwnerInfo.Id > 0)
                {
                    base.Update(OwnerInfo);
                }
                else
                {
                    base.Create(OwnerInfo);
                }
                unitOfWork.SaveChanges();
                return OwnerInfo.Id;
            }
        }

        /// <summary>
        /// Deletion is soft, as for client contacts: the owner is only marked inactive.
        /// </summary>
        public void Delete(int id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var owner = Entities.Set<OwnerInfo>().Where(x => x.Id == id).FirstOrDefault();
                if (owner != null)
                {
                    owner.IsActive = false;
                    base.Update(owner);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Copies the contact fields edited on the client contact screen onto the stored owner;
        /// the other owner fields keep their values.
        /// </summary>
        public void UpdatefromClientContact(OwnerInfo model)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var owner = Entities.Set<OwnerInfo>().Where(x => x.Id == model.Id).FirstOrDefault();
                if (owner != null)
                {
                    owner.FirstName = model.FirstName;
                    owner.LastName = model.LastName;
                    owner.MiddleName = model.MiddleName;
                    owner.Title = model.Title;
                    owner.HomePhone = model.HomePhone;
                    owner.Email = model.Email;
                    owner.ModifiedOn = DateTimeOffset.Now;
                    base.Update(owner);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Active owners of the client; the driver licence data itself is not loaded, only whether
        /// there is one (it is fetched through GetById).
        /// </summary>
        public IEnumerable<OwnerInfoModel> GetOwnerInfoList(int clientId)
        {
            return Entities.Set<OwnerInfo>().Where(x => x.ClientId == clientId && x.IsActive == true)
                .Select(owner => new OwnerInfoModel()
                {
                    Id = owner.Id,
                    ClientId = owner.ClientId,
                    Suffix = owner.Suffix,
                    FirstName = owner.FirstName,
                    MiddleName = owner.MiddleName,
                    LastName = owner.LastName,
                    DateOfBirth = owner.DateOfBirth,
                    Title = owner.Title,
                    SSN = owner.SSN,
                    Address = owner.Address,
                    City = owner.City,
                    State = owner.State,
                    Zip = owner.Zipcode,
                    HomePhone = owner.HomePhone,
                    CellPhone = owner.CellPhone,
                    Email = owner.Email,
                    Ownership = owner.Ownership,
                    Bankruptcy = owner.IsBankruptcy,
                    CreditScore = owner.CreditScore,
                    DateOfCreditScore = owner.DateOfCreditScore,
                    DriverLicense = owner.DriverLicense,
                    IsLicense = owner.DriverLicenceData != null,
                    DocumentId = owner.Id,
                    IsEmail = owner.IsEmail,
                    IsActive = owner.IsActive
                });
        }

        public OwnerInfo GetOwnerInfoById(int id)
        {
            return Entities.Set<OwnerInfo>().Where(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Sums the ownership of the client's active owners other than ownerId; a null Ownership
        /// counts as 0.
        /// </summary>
        public int GetClientOverallOwnership(int clientId, int ownerId)
        {
            return Entities.Set<OwnerInfo>().Where(x => x.ClientId == clientId && x.IsActive == true && x.Id != ownerId)
                .Sum(x => x.Ownership) ?? 0;
        }

        /// <summary>
        /// Each call flips the current flag on every selected owner, as the client contact
        /// repository does for contacts.
        /// </summary>
        public void SelectorDeselectEmail(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var owners = Entities.Set<OwnerInfo>().Where(owner => contactIds.Contains(owner.Id)).ToList();
                foreach (var owner in owners)
                {
                    owner.IsEmail = !owner.IsEmail;
                    base.Update(owner);
                }
                unitOfWork.SaveChanges();
            }
        }

        public void SelectorDeselectOnlineAccess(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var owners = Entities.Set<OwnerInfo>().Where(owner => contactIds.Contains(owner.Id)).ToList();
                foreach (var owner in owners)
                {
                    owner.IsClientLogin = !owner.IsClientLogin;
                    base.Update(owner);
                }
                unitOfWork.SaveChanges();
            }
        }

        public void SelectorDeselectCreditEmail(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var owners = Entities.Set<OwnerInfo>().Where(owner => contactIds.Contains(owner.Id)).ToList();
                foreach (var owner in owners)
                {
                    owner.IsCreditEmail = !owner.IsCreditEmail;
                    base.Update(owner);
                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// The owner's driver licence as a document: the owner id, the licence text as file name
        /// and the stored licence data.
        /// </summary>
        public new DocumentLiteModel GetById(int id)
        {
            return Entities.Set<OwnerInfo>().Where(x => x.Id == id)
                .Select(owner => new DocumentLiteModel()
                {
                    Id = owner.Id,
                    FileName = owner.DriverLicense,
                    FileData = owner.DriverLicenceData
                }).FirstOrDefault();
        }
    }
}
