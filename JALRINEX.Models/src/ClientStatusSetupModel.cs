/*
 * Collects every collateral section of a client status page into one model derived from BaseModel,
 * together with the chosen client name and loan type.
 */
namespace JALRINEX.Models
{
    public class ClientStatusSetupModel : BaseModel
    {
        /// <summary>
        /// Creates all eight section objects up front, so a view or binder can read any section's
        /// fields without a null check, even when that section has no data.
        /// </summary>
        public ClientStatusSetupModel()
        {
            ClientStatusAR = new ClientStatusARModel();
            ClientStatusCombined = new ClientStatusCombinedModel();
            ClientStatusEquipment = new ClientStatusEquipmentModel();
            ClientStatusExports = new ClientStatusExportsModel();
            ClientStatusInventory = new ClientStatusInventoryModel();
            ClientStatusARBulk = new ClientStatusARBulkModel();
            ClientStatusRealEstate = new ClientStatusRealEstateModel();
            ClientStatusOther = new ClientStatusOtherModel();
           
        }
        public ClientStatusARModel ClientStatusAR { get; set; }
        public ClientStatusCombinedModel ClientStatusCombined { get; set; }
        public ClientStatusEquipmentModel ClientStatusEquipment { get; set; }
        public ClientStatusExportsModel ClientStatusExports { get; set; }
        public ClientStatusInventoryModel ClientStatusInventory { get; set; }
        public ClientStatusARBulkModel ClientStatusARBulk { get; set; }
        public ClientStatusOtherModel ClientStatusOther { get; set; }
        public ClientStatusRealEstateModel ClientStatusRealEstate { get; set; }
        public string selectedClientName { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 until set.
        /// </summary>
        public int LoanType { get; set; }
    }
}
