/*
 * Plays ClickSound once through the assigned AudioSource whenever the pointer clicks this UI
 * object, using Unity's IPointerClickHandler callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Plugins.ButtonSoundsEditor
{
    public class ButtonClickSound : MonoBehaviour, IPointerClickHandler
    {
        public AudioSource AudioSource;
        public AudioClip ClickSound;

        public void OnPointerClick(PointerEventData eventData) {
            PlayClickSound();
        }

        void PlayClickSound() {
            AudioSource.PlayOneShot(ClickSound);
        }
    }
}
