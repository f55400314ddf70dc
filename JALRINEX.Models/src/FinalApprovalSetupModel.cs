namespace JALRINEX.Models
{
    /// <summary>
    /// Wraps one final approval row with menu access; the constructor creates both.
    /// </summary>
    public class FinalApprovalSetupModel : BaseModel
    {
        public FinalApprovalSetupModel()
        {
            FinalApproval = new FinalApprovalModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public FinalApprovalModel FinalApproval { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}
