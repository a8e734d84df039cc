// Stand-in for the Fenronix EventMessager asset: the game names the namespace Fenronix.EventMessager in a using directive only and
// uses none of its types, so the namespace needs just one (unused) type to exist.
namespace Fenronix.EventMessager { internal static class EventMessagerNamespacePlaceholder { } }
