/*
 * Plays the sound named by audioID through AudioController whenever this object receives a pointer
 * click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIButtonClickSound : MonoBehaviour, IPointerClickHandler {

    public string audioID;

    public void OnPointerClick(PointerEventData eventData) {
        PlayClickSound();
    }

    private void PlayClickSound() {
        AudioController.Play(audioID);
    }
}
