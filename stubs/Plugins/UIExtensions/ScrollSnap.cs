// Stand-in for the Unity UI Extensions asset: ScrollSnap, a paged scroll view. It keeps the current
// page (nothing scrolls); ChangePage sets the page and raises onPageChange with it.
namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour
    {
        public delegate void PageSnapChange(int page);

        public event PageSnapChange onPageChange;

        private int currentPage;

        public int CurrentPage()
        {
            return currentPage;
        }

        public void ChangePage(int page)
        {
            currentPage = page;
            if (onPageChange != null)
            {
                onPageChange(page);
            }
        }
    }
}
