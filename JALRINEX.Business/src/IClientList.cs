/*
 * Declares client list queries: an unfiltered client list, sub loan and client type lists, a list
 * filtered by account executive, loan type and client type, and interest statement data and
 * export. The two GetClientList overloads differ in parameters and return type.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface IClientList
    {
        IEnumerable<ClientListDataModel> GetClientList();

        IEnumerable<ClientListModel> GetSubLoanList();

        IEnumerable<BaseLookup> GetClientType();

        IEnumerable<ClientListModel> GetClientFilteredList(int accountExecutive, int loanType, int clientType);

        ClientInterestStatementModel GetClientInterestStatementList(InterestStatementSearchModel interestsearch);

        ResultModel GetClientList(int accountExecutive, int lType, int cType);

        ReportExportModel ExportClientInterestStatementReport(InterestStatementSearchModel interestsearch);

    }
}
