// Stand-in for the SmoothMoves asset: the game names the namespace SmoothMoves in a using directive only and
// uses none of its types, so the namespace needs just one (unused) type to exist.
namespace SmoothMoves { internal static class SmoothMovesNamespacePlaceholder { } }
