// <summary>
// JALRINEX.ViewModels is only named in a using directive (MaintenanceSetupModel.cs); no type of
// it is used, so the namespace is declared empty.
// </summary>
namespace JALRINEX.ViewModels
{
}
