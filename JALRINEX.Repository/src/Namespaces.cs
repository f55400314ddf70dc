// Namespaces that the code names only in using directives. A namespace exists only when it holds
// a type, so each gets one internal placeholder; none of them is used.

namespace JALRINEX.Repository.Repository
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Repository.Repository.Common
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Repository.CreditMemo
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Repository.CreditMemo.Model
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Repository.InvoiceDetail
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Repository.Provider
{
    internal static class NamespacePlaceholder { }
}

// Beside the generic interface JALRINEX.Repository.IRepository<,>.
namespace JALRINEX.Repository.IRepository
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Models.Resources
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Models.General
{
    internal static class NamespacePlaceholder { }
}

namespace JALRINEX.Models.Entities
{
    internal static class NamespacePlaceholder { }
}
