using AutoMapper;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    /// <summary>
    /// Builds a nested tree from a flat list in which each item points at its parent by node id.
    /// </summary>
    public static class TreeNodeExtensions
    {
        /// <summary>
        /// Convert LinqToSQL Entity Model List to a hierarchical model
        /// </summary>
        /// <param name="list"></param>
        public static TreeViewItemModel ToTree(this List<TreeViewItemModel> list)
        {
            if (list == null) { throw new ArgumentNullException("list"); }

            // Exactly one item may have a null parent; SingleOrDefault throws when there are two
            // or more.
            var root = list.SingleOrDefault(x => x.parent == null);
            if (root == null) { throw new InvalidOperationException("root == null"); }

            // The input list is changed: every item attached to the tree is removed from it.
            PopulateChildren(root, list);

            return root;
        }

        /// <summary>
        /// Recursively populate model's children
        /// </summary>
        /// <param name="node"></param>
        /// <param name="all"></param>
        private static void PopulateChildren(TreeViewItemModel node, List<TreeViewItemModel> all)
        {
            // Matches on parent id, so this compares against every remaining item; a root item
            // left in the list would have a null parent and fail on Equals.
            var children = all.Where(x => (x.parent.Equals(node.nodeId))).ToList();

            foreach (var child in children)
            {
                // A node is marked expanded and non-leaf only when it has at least one child;
                // otherwise its own flags are left as they were.
                node.expanded = true;
                node.leaf = false;
                node.Childs.Add(child);
            }

            //then remove them to avoid circular reference
            foreach (var child in children)
            {
                // Removing attached children before recursing keeps a node from being attached
                // twice and stops a parent loop from recursing forever.
                all.Remove(child);
            }

            foreach (var child in children)
            {
                PopulateChildren(child, all);
            }
        }
    }
}
