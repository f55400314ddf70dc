using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace JALRINEX.Repository
{
    public class LoanTypeRepository : EntityFrameworkRepository<LoanType, int>, ILoanTypeRepository
    {
        public DbContext Entities { get; set; }
        
        public LoanTypeRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }
        /// <summary>
        /// This method is used to save Loan type
        /// </summary>
        /// <param name="loanType"></param>
        public void Save(LoanType loanType)
        {
            // An Id above zero updates the existing loan type; otherwise a new one is inserted.
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (loanType.Id > 0)
                    this.Update(loanType);
                else
                    this.Create(loanType);
                unitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// This method retuens the LoanType List
        /// </summary>
        /// <returns></returns>
        public IEnumerable<LoanType> GetLoanTypeList()
        {
            var result = Get();
            return result;
        }

        /// <summary>
        /// This method is check whether the loan type is already exists or not
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetLoanTypeByName(int id, string type)
        {
            // Id 0 checks every loan type. Any other id leaves out the record being edited so it
            // does not match itself.
            if (id == 0)
                return Entities.Set<LoanType>().Any(x => x.Type.Equals(type));
            else
                return Entities.Set<LoanType>().Where(x => x.Id != id).Any(x => x.Type.Equals(type));
        }

        /// <summary>
        /// This method is used to retrieve Loan Type name
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public string GetSubLoanTypeName(int typeId)
        {
            // Looks up the sub loan setup by its own Id, then returns the name of the loan type it
            // points to.
            var result = (from subLoan in Entities.Set<SubLoanSetup>()
                          join loanType in Entities.Set<LoanType>()
                          on subLoan.SubLoanType equals loanType.Id
                          where subLoan.Id == typeId
                          select loanType).FirstOrDefault();
            // Throws when no sub loan setup matches typeId, because result is then null.
            return result.Type;
        }
       
    }
}
