// Stand-in for the Thunder & Lightning asset (DigitalRuby): LightningBoltPrefabScript, a bolt drawn
// from Source to Destination. Nothing is drawn; it keeps both ends (a null Destination detaches it).
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPrefabScript : MonoBehaviour
    {
        public GameObject Source { get; set; }
        public GameObject Destination { get; set; }
    }
}
