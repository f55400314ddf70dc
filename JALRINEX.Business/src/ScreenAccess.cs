/*
 * Manages which screens a user may open and builds menu views from those grants. SetScreenAccess
 * compares the requested screen ids with the ids the repository reports as checked, and sends only
 * the differences back for storage. The menu methods reshape repository data into a tree or a
 * parent model.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ScreenAccess : IScreenAccess
    {
        public IScreenAccessRepository Repository { get; set; }

        /// <summary>
        /// Built once and shared by every instance. AutoMapper copies members of
        /// MenuAccessLiteModel onto MenuAccessParentModel by matching names.
        /// </summary>
        private static readonly IMapper TopMenuMapper = new MapperConfiguration((x) => x.CreateMap<MenuAccessLiteModel, MenuAccessParentModel>()).CreateMapper();

        public ScreenAccess(IScreenAccessRepository repository)
        {
            Repository = repository;
        }

        public IEnumerable<ScreenAccessModel> GetScreenAccessByUserId(int userId)
        {
            return Repository.GetScreenAccessByUserId(userId);
        }

        public IEnumerable<long> GetScreenIdbyUser(int userId)
        {
            return Repository.Get().Where(x => x.UserId == userId).Select(x => x.ScreenId.Value);
        }

        public ResponseModel SetScreenAccess(List<long> screenAccessibilityIds, int userId)
        {
            var screenAccessibilityListFromDb = GetScreenAccessByUserId(userId).ToList();

            List<long> screenAccessibilityIdsFromDb = GetScreenAccessByUserId(userId).Where(x => x.IsChecked).Select(x => x.Id).ToList();    

            // Diff against the checked ids. For example, checked in the store {1, 2} and requested
            // {2, 3} gives add {3} and remove {1}; an id in both lists is left alone.
            List<long> screenIdsToAdd = screenAccessibilityIds.Where(x => !screenAccessibilityIdsFromDb.Contains(x)).ToList();          
          
            List<long> screenIdsToRemove = screenAccessibilityIdsFromDb.Where(x => !screenAccessibilityIds.Contains(x)).ToList();
            // Each list stays null when its side of the diff is empty. SetScreenAccessForUsers is
            // called with whatever pair results, including two nulls.
            List<ScreenAccessibility> screenAccessibilityToAdd = null;
            List<ScreenAccessibility> screenAccessibilityToRemove = null;
            if (screenIdsToAdd.Count > 0)
            {
                screenAccessibilityToAdd = Repository.AddScreenAccessabilities(screenIdsToAdd, userId);
            }
            if (screenIdsToRemove.Count > 0)
            {
                screenAccessibilityToRemove = Repository.RemoveScreenAccessabilities(screenIdsToRemove, userId);
            }
            Repository.SetScreenAccessForUsers(screenAccessibilityToAdd, screenAccessibilityToRemove);
            return new ResponseModel { Id = userId, Message = "Screen Access " + JALRINEXResources.Saved, Status = 1 };
        }

        public TreeViewItemModel GetMenuList(int userId)
        {
            List<TreeViewItemModel> screenAccessList = Repository.GetMenuList(userId).ToList();
            // Adds a node with id 0 labelled Menus to the flat list before ToTree builds the
            // hierarchy from it.
            var lastChild = new TreeViewItemModel();
            lastChild.nodeId = 0;
            lastChild.displayText = "Menus";
            screenAccessList.Add(lastChild);
            return TreeNodeExtensions.ToTree(screenAccessList);
        }

        public MenuAccessLiteModel GetScreenAccessbyUser(int userId)
        {
            return Repository.GetScreenAccessbyUser(userId);
        }

        public MenuAccessParentModel GetScreenAccessTopListbyUser(int userId)
        {
            var topMenuList = Repository.GetScreenAccessbyUser(userId);
            // Fills a fresh MenuAccessParentModel from the repository's lite model using the
            // shared mapper.
            var MenuAccessList = TopMenuMapper.Map(topMenuList, new MenuAccessParentModel());
            return MenuAccessList;
        }

        public string GetFirstAccessMenu(string headerName, int userId)
        {
            return Repository.GetFirstAccessMenu(headerName, userId);
        }
    }
}
