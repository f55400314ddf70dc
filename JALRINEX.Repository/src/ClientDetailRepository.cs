/*
 * Reads and writes client records through one Entity Framework context that the constructor
 * creates and also hands to the base repository, so the base Create, Update and Get calls and the
 * direct queries here share change tracking. Save creates or updates a client inside a
 * serializable transaction scope. When the save inserts a new row, it also records a Phase1 entry
 * for the Client workflow through WorkFlowTransactionRepository. Most queries keep only active,
 * unarchived clients, and several also require the ClientApproved workflow rule. The lookup
 * methods project clients into BaseLookup text and value pairs, with the id converted to a string
 * inside SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// repository class for client detail .
    /// </summary>
    public class ClientDetailRepository : EntityFrameworkRepository<ClientDetail, int>, IClientDetailRepository
    {
        #region  Properties

        /// <summary>
        /// Assigned once in the constructor along with the base DbContext; setting it again later
        /// does not update DbContext, so the base methods and the direct queries would then work on
        /// different contexts.
        /// </summary>
        public System.Data.Entity.DbContext Entities { get; set; }
        /// <summary>
        /// The constructor does not set this, and Save uses it whenever it inserts a new client, so
        /// a caller must assign it before saving a new client.
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }

        #endregion

        #region Constructor
        public ClientDetailRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        #region Save Method

        public int Save(ClientDetail clientDetail)
        {
            // Holds the id from before the save so an insert can be told apart from an update: an
            // id of 0 that becomes, say, 42 after SaveChanges means a new row, while an update
            // keeps 42 before and after.
            int id = clientDetail.Id;
            // Both inner SaveChanges calls run inside this serializable scope, which is completed
            // only after both have run; an exception before that point skips the scope's
            // SaveChanges.
            using (IUnitOfWork transactionScope = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // Any positive id is treated as an existing row; an id of zero or below goes
                    // to Create.
                    if (clientDetail.Id > 0)
                    {
                        Update(clientDetail, true);
                    }
                    else
                    {
                        Create(clientDetail);
                    }
                    unitOfWork.SaveChanges();

                    if (clientDetail.Id != 0 && id == 0)
                    {
                        // Records the new client as entering Phase1 of the Client workflow, keyed
                        // by the id that the database just assigned.
                        WorkFlowTransactionRepository.Save(new WorkFlowTransaction() { WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.Phase1, WorkFlowId = (int)GlobalEnums.WorkFlow.Client, WorkFlowForId = clientDetail.Id, WorkFlowDate = System.DateTimeOffset.Now, CreatedBy = (int)clientDetail.CreatedBy, CreatedOn = System.DateTimeOffset.Now }, false
                                                                          );
                        unitOfWork.SaveChanges();
                    }
                }
                transactionScope.SaveChanges();
                return clientDetail.Id;
            }
        }

        #endregion

        #region Get Method
        /// <summary>
        /// Get Status by client Id
        /// </summary>
        /// <returns>int</returns>
        public int GetStatusByClientId(int clientId)
        {
            // Returns 0 when the id is not positive, when no active unarchived client matches, or
            // when the client's WorkFlowRuleId is null, because GetValueOrDefault turns null into
            // 0.
            int clientstatus = 0;
            if (clientId > 0)
            {
                clientstatus = Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive == false).Select(x => x.WorkFlowRuleId).FirstOrDefault().GetValueOrDefault();
            }
            return clientstatus;
        }

        /// <summary>
        /// Get Client By Email
        /// </summary>
        /// <returns>bool</returns>
        public bool GetClientByEmail(int id, string emailId)
        {
            // Returns true when the email is already in use. An id of 0 stands for a client not
            // yet saved, so any active match counts; otherwise the client's own row is excluded,
            // so keeping its email on edit is not a clash.
            if (id == 0)
            {
                return Entities.Set<ClientDetail>().Any(x => x.IsActive == true && x.IsArchive == false && x.Email.Equals(emailId));
            }
            else
            {
                return Entities.Set<ClientDetail>().Where(x => x.Id != id && x.IsActive == true && x.IsArchive == false).Any(x => x.Email.Equals(emailId));
            }
        }


        /// <summary>
        /// Get Client By Name
        /// </summary>
        /// <returns>bool</returns>
        public bool GetClientByName(int id, string name = "")
        {
            // Trim needs a non-null name; only an omitted argument gets the empty default.
            name = name.Trim();
            // Three cases: with id 0, any active client with this name counts; with an empty name
            // and a nonzero id, the result only says whether that client is active and unarchived;
            // otherwise other clients are searched. For example, (7, "") is true when client 7 is
            // active, and (7, "X") is true only when a different client is named X.
            if (id == 0)
            {
                return Entities.Set<ClientDetail>().Any(x => x.CompanyName.Equals(name) && x.IsActive == true && x.IsArchive == false);
            }
            else if (name == "" && id != 0)
            {
                return Entities.Set<ClientDetail>().Where(x => x.Id == id && x.IsActive == true && x.IsArchive == false).Any();
            }
            else
            {
                return Entities.Set<ClientDetail>().Where(x => x.Id != id && x.IsActive == true && x.IsArchive == false).Any(x => x.CompanyName.Equals(name));
            }
        }

        /// <summary>
        /// Get Client List  
        /// </summary>
        /// <returns>IEnumerable<ClientDetail></returns>
        public IEnumerable<ClientDetail> GetClientList()
        {

            // Returns whatever the base Get yields, with no active or archive filter applied here.
            return Get();
        }
        /// <summary>
        /// Update Is Email Preferanece
        /// </summary>
        /// <returns>return void</returns>
        public void UpdateIsEmail(int clientId, bool isEmail)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // Expects an active, unarchived client; when none matches, clientDetailObj is null
                // and the assignment below throws. The value is stored in IsNotEmail exactly as
                // passed.
                ClientDetail clientDetailObj = Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive == false).Select(clientDetail => clientDetail).FirstOrDefault();
                clientDetailObj.IsNotEmail = isEmail;
                Update(clientDetailObj, true);
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Returns 0 when the client has no MasterClientSetup row and 1 when the client is already
        /// ClientApproved. Otherwise it moves the client back to Phase1, saves, and returns the
        /// client id.
        /// </summary>
        public int SaveFinal(int clientId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {

                if (Entities.Set<MasterClientSetup>().Where(clientsetup => clientId == clientsetup.ClientId).FirstOrDefault() != null)
                {
                    // The setup check does not cover an inactive or archived client; in that case
                    // this is null and the rule check below throws.
                    ClientDetail clientDetailObj = Entities.Set<ClientDetail>().Where(clientDetail => clientId == clientDetail.Id && clientDetail.IsActive == true && clientDetail.IsArchive == false).FirstOrDefault();
                    if (clientDetailObj.WorkFlowRuleId.GetValueOrDefault() != (int)GlobalEnums.WorkFlowRule.ClientApproved)
                    {
                        clientDetailObj.WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.Phase1;
                        Update(clientDetailObj, true);
                        unitOfWork.SaveChanges();
                        return clientDetailObj.Id;
                    }
                    else
                    {
                        return 1;
                    }
                }
                return 0;

            }
        }

        /// <summary>
        /// Get Client LookUp
        /// </summary>
        /// <returns>IEnumerable<BaseLookup></returns>
        public IEnumerable<BaseLookup> GetClientforLookup()
        {
            // Keeps only approved clients. StringConvert right-justifies the number in a padded
            // field, so id 42 comes back with leading spaces until Trim turns it into "42". ToList
            // runs the query before returning.
            int clntapproved = Convert.ToInt32(GlobalEnums.WorkFlowRule.ClientApproved);
            var clientQuery = Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false && x.WorkFlowRuleId == clntapproved);
            return clientQuery.Select(clnt => new BaseLookup()
            { text = clnt.CompanyName.Trim(), value = SqlFunctions.StringConvert((decimal)clnt.Id).Trim() }).OrderBy(x => x.text).ToList();


        }

        public IEnumerable<BaseLookup> GetParticipantClientsforLookup(int participantId)
        {
            // Inner join of approved Participation sub-loans for the participant with approved
            // clients, so a client with several such sub-loans appears once for each of them.
            var clientQuery = Entities.Set<SubLoanSetup>().Where(x => x.ParticipantId == participantId && x.IsActive == true && x.SubLoanType == (int)GlobalEnums.SubLoanType.Participation && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.SubLoanApproved).Join(Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false && x.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.ClientApproved),
                                                    subloan => subloan.ClientId,
                                                    clnt => clnt.Id,
                                                     (subloan, clnt) => new BaseLookup()
                                                     { text = clnt.CompanyName.Trim(), value = SqlFunctions.StringConvert((decimal)clnt.Id).Trim() });
            // Returned as an unexecuted query, so it runs each time it is enumerated and needs the
            // context to still be available.
            return clientQuery.OrderBy(x => x.text);
        }


        /// <summary>
        /// Get All Client LookUp
        /// </summary>
        /// <returns>IEnumerable<BaseLookup></returns>
        public IEnumerable<BaseLookup> GetAllClientLookup()
        {
            // Includes clients in every workflow state, and unlike the other lookups it leaves the
            // company names untrimmed.
            var clientQuery = Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false);
            return clientQuery.Select(cl => new BaseLookup()
            { text = cl.CompanyName, value = SqlFunctions.StringConvert((decimal)cl.Id).Trim() }).OrderBy(x => x.text);


        }


        /// <summary>
        /// Get Client by Client id forLookup
        /// </summary>
        /// <returns>string</returns>
        public string GetClientName(int clientId)
        {

            int clntapproved = Convert.ToInt32(GlobalEnums.WorkFlowRule.ClientApproved);
            // Returns null when the client is missing, inactive, archived or not yet approved.
            return Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive == false && x.WorkFlowRuleId == clntapproved).Select(clnt => clnt.CompanyName).FirstOrDefault();


        }

        public string GetClientNamewithNo(int clientId)
        {

            // Does not check active or archive status. A client without a MasterClientSetup row
            // yields null; otherwise the result is the company name followed by the first eight
            // characters of ClientNo in parentheses.
            return Entities.Set<ClientDetail>().Where(x => x.Id == clientId).Join(Entities.Set<MasterClientSetup>(),
                                    clnt => clnt.Id,
                                    clientSetup => clientSetup.ClientId,
                                     (clnt, clientSetup) => clnt.CompanyName + " (" + clientSetup.ClientNo.Substring(0, 8) + ")").FirstOrDefault();
        }

        /// <summary>
        /// Get Client Information Model 
        /// </summary>
        /// <returns>ClientInformationModel</returns>
        public ClientInformationModel GetDetailById(int clientId)
        {
            // Both joins are inner joins, so a missing setup row or a MasterLoanType with no
            // matching LoanType gives null. The loan type acts only as a filter, and when a client
            // has several setups, FirstOrDefault takes one of them.
            var clientQuery = Entities.Set<ClientDetail>().Where(x => x.Id.Equals(clientId) && x.IsActive == true && x.IsArchive == false)
                                      .Join(
             Entities.Set<MasterClientSetup>(),
             client => client.Id,
             masterclientsetup => masterclientsetup.ClientId,
             (client, masterclientsetup) => new { client, masterclientsetup }).Join(
                      Entities.Set<LoanType>(),
                      masterclientsetup => masterclientsetup.masterclientsetup.MasterLoanType,
                      loanType => loanType.Id,
                      (masterclientsetup, loanType) =>
                          new ClientInformationModel()
                          {
                              clientId = masterclientsetup.client.Id,
                              ClientName = masterclientsetup.client.CompanyName,
                              ClientCode = masterclientsetup.masterclientsetup.ClientNo,
                              UCCDate = masterclientsetup.masterclientsetup.UCCDate,
                              UCCExpirationDate = masterclientsetup.masterclientsetup.UCCExpirationDate

                          });
            return clientQuery.FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Approved, active, unarchived clients with a receivable loan, either as their master loan
        /// type or as an active sub-loan; names trimmed and sorted as in GetClientforLookup.
        /// </summary>
        public IEnumerable<BaseLookup> GetReceivableTypeClientLookUp()
        {
            int clntapproved = Convert.ToInt32(GlobalEnums.WorkFlowRule.ClientApproved);
            int receivable = (int)GlobalEnums.SubLoanType.Receivable;
            var masterSetups = Entities.Set<MasterClientSetup>();
            var subLoans = Entities.Set<SubLoanSetup>();
            // Uses EXISTS-style subqueries rather than joins, so each client appears once even
            // with several receivable sub-loans. Sub-loans must be active but need no approval,
            // while master setups are checked only for their loan type.
            return Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false && x.WorkFlowRuleId == clntapproved
                        && (masterSetups.Any(m => m.ClientId == x.Id && m.MasterLoanType == receivable)
                            || subLoans.Any(s => s.ClientId == x.Id && s.IsActive && s.SubLoanType == receivable)))
                .Select(clnt => new BaseLookup() { text = clnt.CompanyName.Trim(), value = SqlFunctions.StringConvert((decimal)clnt.Id).Trim() })
                .OrderBy(x => x.text).ToList();
        }
    }
}
