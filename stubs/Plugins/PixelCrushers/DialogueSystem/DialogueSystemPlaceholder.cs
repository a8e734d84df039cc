// Stand-in for Pixel Crushers' Dialogue System: the game only names its namespace in a using directive,
// so this empty type exists to make the namespace exist.
namespace PixelCrushers.DialogueSystem
{
	public static class DialogueSystemPlaceholder
	{
	}
}
