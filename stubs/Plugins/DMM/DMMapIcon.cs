// Stand-in for the DMM minimap asset: DMMapIcon, the minimap marker of the object it is on. On waking
// it creates its marker, iconGO: a child object "MapIcon" with an Image (and a child "DirectionIcon"
// Image). UpdateIcons (also run at Start) puts icon, tint and directionIcon on those Images. rotate
// is kept as set.
using UnityEngine;
using UnityEngine.UI;

namespace DMM
{
    public class DMMapIcon : MonoBehaviour
    {
        public Sprite icon;
        public Color tint = Color.white;
        public bool rotate;
        public Sprite directionIcon;

        public GameObject iconGO;

        protected virtual void Awake()
        {
            if (iconGO != null)
            {
                return; // a copy made by Instantiate already has its marker
            }
            iconGO = new GameObject("MapIcon");
            iconGO.transform.SetParent(transform);
            iconGO.AddComponent<Image>();
            GameObject directionGO = new GameObject("DirectionIcon");
            directionGO.transform.SetParent(iconGO.transform);
            directionGO.AddComponent<Image>();
        }

        protected virtual void Start()
        {
            UpdateIcons();
        }

        public void UpdateIcons()
        {
            Image image = iconGO.GetComponent<Image>();
            image.sprite = icon;
            image.color = tint;
            Image directionImage = iconGO.transform.GetChild(0).GetComponent<Image>();
            directionImage.sprite = directionIcon;
            directionImage.color = tint;
            directionImage.gameObject.SetActive(directionIcon != null);
        }
    }
}
