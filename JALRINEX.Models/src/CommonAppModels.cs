/*
 * Holds two plain data models with no logic beyond one constructor. The first is a tree node that
 * nests further nodes through its child list. The second is an email payload that pairs recipient
 * fields with login fields, an id, a status and a message.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    #region
    public class TreeViewItemModel
    {
        /// <summary>
        /// Every new node starts as a leaf with an empty child list, so callers can add children
        /// without a null check. Adding to Childs does not change leaf by itself.
        /// </summary>
        public TreeViewItemModel()
        {
            leaf = true;
            Childs = new List<TreeViewItemModel>();
        }

        public int nodeId { get; set; }
        public string displayText { get; set; }
        public Boolean defaultState { get; set; }
        public int? parent { get; set; }
        public Boolean leaf { get; set; }
        public bool expanded { get; set; }
        public List<TreeViewItemModel> Childs { get; set; }
    }

    public class UserContactEmailModel
    {
        public string UserId { get; set; }
        public string Password { get; set; }

        public string RecipientsName { get; set; }

        public string Email { get; set;}
        public string CCEmail {  get; set;}
        public int Id { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }


    }

    #endregion
}
