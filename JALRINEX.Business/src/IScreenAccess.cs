/*
 * Declares per-user screen access: reading access by user id and setting it from a list of long
 * screen ids. It also builds menu views for that user, including the first accessible menu under a
 * given header name.
 */
using System.Collections.Generic;
using System.Transactions;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Common;


namespace JALRINEX.Business
{
   public interface IScreenAccess
    {
        IEnumerable<ScreenAccessModel> GetScreenAccessByUserId(int userId);
        ResponseModel SetScreenAccess(List<long> screenAccessibilityIds, int userId);
        TreeViewItemModel GetMenuList(int userId);
        IEnumerable<long> GetScreenIdbyUser(int userId);

        MenuAccessLiteModel GetScreenAccessbyUser(int userId);
        MenuAccessParentModel GetScreenAccessTopListbyUser(int userId);
        string GetFirstAccessMenu(string headerName, int userId);

    }
}
