// Stand-in for the Spacepuppy editor framework: the game names the namespace com.spacepuppyeditor in a using directive only and
// uses none of its types, so the namespace needs just one (unused) type to exist.
namespace com.spacepuppyeditor { internal static class SpacepuppyEditorNamespacePlaceholder { } }
