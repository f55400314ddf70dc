/*
 * Groups an audit trail list model and a menu access model for one view. The constructor creates
 * both, so neither starts null.
 */
namespace JALRINEX.Models
{
    public class AuditSetupModel
    {
        public AuditSetupModel()
        {
            this.AuditTrailList = new AuditTrailListModel();
            this.MenuAccessLite = new MenuAccessLiteModel();
        }

        public AuditTrailListModel AuditTrailList { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}
