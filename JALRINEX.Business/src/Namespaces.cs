// Namespaces that the code names only in using directives (ShippingCarrier.cs: `using Resources;`).
// A namespace exists in C# only when some type is declared in it, so it holds one small internal
// placeholder class.

namespace Resources { internal static class NamespacePlaceholder { } }
