/*
 * Lightweight cash record: one Id or an Ids array, an on-account applied flag and date, a parent
 * id and the unapplied cash amount.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientCashLiteModel : BaseModel
    {

        public int Id { get; set; }
        public int[] Ids { get; set; }
        public bool IsOnAccountApplied { get; set; }
        public DateTimeOffset OnAccountAppliedDate { get; set; }
        public int ParentId { get; set; }
        public decimal? UnAppliedCash { get; set; }

    }
}
