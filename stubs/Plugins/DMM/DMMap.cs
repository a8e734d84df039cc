// Stand-in for the DMM minimap asset: DMMap, the minimap with its configurations. It keeps the values
// set on it (nothing is drawn); loadedConfig indexes configs, whose objectToFocusOn is the object the
// map is centred on.
using UnityEngine;

namespace DMM
{
    public class DMMap : MonoBehaviour
    {
        [System.Serializable]
        public class MapConfig
        {
            public Transform objectToFocusOn;
        }

        public MapConfig[] configs = { new MapConfig() };
        public int loadedConfig;
    }
}
