/*
 * Shows a pet player's avatar, level and health bar, and each frame shows a disabled overlay when
 * there is no target or the target's health is zero or below. Setting targetPetPlayer fills in the
 * level and avatar once, and Update keeps the bar and overlay in step with health.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetPlayerInfoHUD : MonoBehaviour {

    private PetGamePlayer _targetPetPlayer;

    public GameItemIcon avatarGameItem;
    public Text playerLvlTxt;
    public Image hpBar;

    private bool petIsActive;

    public GameObject petDisabledOverlayObj;

    void Awake() {
        playerLvlTxt.text = "0";
    }

    // Use this for initialization
    void Start () {
	
	}

    public PetGamePlayer targetPetPlayer {
        set {
            _targetPetPlayer = value;

            if (_targetPetPlayer != null)
            {
                setPetPlayerLevel(_targetPetPlayer.petProfile.petLevel);

                // petIsActive is set to true only here, and Update recalculates it every frame
                // anyway.
                if (_targetPetPlayer.health > 0) {
                    petIsActive = true;
                }

                avatarGameItem.setDisplayedGameItem(_targetPetPlayer.petProfile.generateGameItemFromPetProfile());
            }

        }
        get { return _targetPetPlayer; }
    }

    public void setPetPlayerLevel(int playerLvl)
    {
        playerLvlTxt.text = playerLvl.ToString();
    }

    // Update is called once per frame
    void Update () {
        if (_targetPetPlayer != null)
        {
            // The fill is health over maxHealth, so 30 out of 120 gives 0.25.
            hpBar.fillAmount = (float)_targetPetPlayer.health / (float)_targetPetPlayer.maxHealth;

            petIsActive = _targetPetPlayer.health > 0;
        }
        else {
            petIsActive = false;
        }


        if (petIsActive)
        {
            // activeInHierarchy is checked first so SetActive is called only when the overlay's
            // state actually changes.
            if (petDisabledOverlayObj.activeInHierarchy) {
                petDisabledOverlayObj.SetActive(false);
            }
        }
        else {
            
            if (!petDisabledOverlayObj.activeInHierarchy)
            {
                petDisabledOverlayObj.SetActive(true);
            }
        }

    }
}
