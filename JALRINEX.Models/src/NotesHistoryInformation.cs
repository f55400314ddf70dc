/*
 * NotesHistoryModel holds a note being entered plus a list of earlier notes, each one a
 * NotesHistoryListModel with its author's name and creation time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class NotesHistoryListModel
    {
        public long Id { get; set; }
        public string Notes { get; set; }
        [DisplayName("User")]
        public string CreatedByName { get; set; }
        [DisplayName("Created On")]
        public DateTimeOffset? CreatedOn { get; set; }
    }

    public class NotesHistoryModel
    {
        /// <summary>
        /// The constructor starts NotesHistoryList empty, so a view can loop over it before any
        /// notes are loaded.
        /// </summary>
        public NotesHistoryModel()
        {
            this.NotesHistoryList = new List<NotesHistoryListModel>();
        }
        public long Id { get; set; }

        public int TypeId { get; set; }
        public int TypeValue { get; set; }
        /// <summary>
        /// Validation rejects a missing or empty note with this message.
        /// </summary>
        [Required(ErrorMessage = "Please enter Notes")]
        public string Notes { get; set; }
        public int CreatedBy { get; set; }
        public List<NotesHistoryListModel> NotesHistoryList { get; set; }
    }
}
