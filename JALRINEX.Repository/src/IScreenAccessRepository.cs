/*
 * Int-keyed ScreenAccessibility repository for per-user screen rights. Add and remove each take a
 * list of long ids with a user id and return ScreenAccessibility lists. These lists have the same
 * form that SetScreenAccessForUsers takes as its two arguments. Menus come back as a tree for a
 * user, along with the first accessible menu under a header.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IScreenAccessRepository : IRepository<ScreenAccessibility, int>
    {
        IEnumerable<ScreenAccessModel> GetScreenAccessByUserId(int userId);

        List<ScreenAccessibility> AddScreenAccessabilities(List<long> idsTobeAdded, int userId);

        List<ScreenAccessibility> RemoveScreenAccessabilities(List<long> idsTobeRemoved, int userId);

        void SetScreenAccessForUsers(List<ScreenAccessibility> screenAccessToBeAdded, List<ScreenAccessibility> screenAccessToBeRemoved);

        IEnumerable<TreeViewItemModel> GetMenuList(int userId);

        MenuAccessLiteModel GetScreenAccessbyUser(int userId);
        string GetFirstAccessMenu(string headerName, int userId);
    }
}
