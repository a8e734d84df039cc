// Stand-in for the Crying Onion UtilityBox asset: the game names the namespace CryingOnion.UtilityBox in a using directive only and
// uses none of its types, so the namespace needs just one (unused) type to exist.
namespace CryingOnion.UtilityBox { internal static class UtilityBoxNamespacePlaceholder { } }
