/*
 * Groups several maintenance sub-models into one object, with MaintenanceType holding a section
 * name as a string.
 */
using JALRINEX.ViewModels;
using System.ComponentModel.DataAnnotations;


namespace JALRINEX.Models
{
    public class MaintenanceSetupModel : BaseModel
    {
        /// <summary>
        /// Each sub-model except ContingentLiability is created here, so callers can use them
        /// straight away; MaintenanceType starts as "SystemMaintenance".
        /// </summary>
        public MaintenanceSetupModel():base()
        {
            this.SystemMaintenance = new SystemMaintenanceModel();
            this.ClientMaintenance = new ClientMaintenanceModel();
            RefactorMaintenance = new RefactorMaintenanceModel();
            MaintenanceType = "SystemMaintenance";
            this.ParticipantMaintenance = new ParticipantMaintenanceModel();
            this.CustomerMaintenance = new CustomerMaintenanceModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public string MaintenanceType { get; set; }
        public SystemMaintenanceModel SystemMaintenance { get; set; }
        public ClientMaintenanceModel ClientMaintenance { get; set; }
        public RefactorMaintenanceModel RefactorMaintenance { get; set; }

        public ParticipantMaintenanceModel ParticipantMaintenance { get; set; }
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it and code
        /// reading it must allow for that.
        /// </summary>
        public ContingentLiabilityModel ContingentLiability { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
        public CustomerMaintenanceModel CustomerMaintenance { get; set; }
    }
}
