// Namespaces that the code names only in using directives. A namespace exists in C# only when
// some type is declared in it, so each holds one small internal placeholder class.

namespace JALRINEX.Common.LogManager { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Exceptions { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Constants { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Constant { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Utils { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Utils.File { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Models { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Helpers { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Common.Common_Classes { internal static class NamespacePlaceholder { } }
namespace JALRINEX.Utilities { internal static class NamespacePlaceholder { } }
namespace JALRINEX.ViewModels { internal static class NamespacePlaceholder { } }
namespace SqlProvider { internal static class NamespacePlaceholder { } }
