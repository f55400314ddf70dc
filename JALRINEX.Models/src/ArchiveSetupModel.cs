/*
 * Page model that bundles an order archive list, an assignment archive list and a menu access
 * model. The constructor creates all three, so none of them is null on a new instance.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class ArchiveSetupModel : BaseModel
    {
        public ArchiveSetupModel()
        {
            this.OrderArchive = new OrderArchiveListModel();
            this.AssignmentArchiveSearch = new AssignmentArchiveListModel();
            this.MenuAccessLite = new MenuAccessLiteModel();
        }

        public OrderArchiveListModel OrderArchive { get; set; }
        public AssignmentArchiveListModel AssignmentArchiveSearch { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}
