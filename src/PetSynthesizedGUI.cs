/*
 * Result screen after a pet is synthesized. It widens the pet camera to the full viewport width,
 * points the 3D preview's touch window at this screen, shows the new pet's name and model, and
 * turns the camera back on half a second later. closeGUI restores the camera rect saved in Awake
 * and the menu's touch window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetSynthesizedGUI : MonoBehaviour {

    public Camera petCamera;
    private Rect originalCamRect;

    public GamePlayerGUIPreview guiPreview;

    public RectTransform petMenuGUITouchWindowRect;
    public RectTransform petSynthesizedGUITouchWindowRect;

    public Text petNameTxt;

    void OnEnable() {
        AudioController.Play("Popup_Pets_Synthesized");
    }

	void Awake() {
        originalCamRect = petCamera.rect;
    }

    public void showMenuWithPetNameStr(PetCharacterProfile petProfile) {

        gameObject.SetActive(true);

        // Only the viewport width changes, to 1.0, while x, y and height stay the same; closeGUI
        // puts back the rect saved in Awake.
        petCamera.rect = new Rect(petCamera.rect.x, petCamera.rect.y, 1.0f, (float)petCamera.rect.height);

        guiPreview.windowRect = petSynthesizedGUITouchWindowRect;

        petNameTxt.text = petProfile.petName + " (Lv. " + petProfile.petLevel + ")";

        guiPreview.setPetPlayerOnDisplay(petProfile);

        // The camera stays off for 0.5 seconds and is turned back on by a coroutine running on
        // this object.
        petCamera.enabled = false;

        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, () =>
        {
            petCamera.enabled = true;
        }));
    }

    public void closeGUI() {

        petCamera.rect = originalCamRect;
        guiPreview.windowRect = petMenuGUITouchWindowRect;
        gameObject.SetActive(false);
    }
}
