/*
 * Drives an enemy health bar from its target monster every frame. Awake finds the Bar and UnderBar
 * child images by name. For a boss, Update fills the bar from health over maxHealth, eases the
 * under bar toward it and shows the boss name. For other monsters, Update moves the bar to the
 * monster's screen position.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHPBarScript : MonoBehaviour {

	public Monster targetMonster;

	private Image barImg;
	private Image underBarImg;

	// Use this for initialization
	void Awake ()
	{
		Transform findObjImg = transform.Find ("Bar");

		if (findObjImg != null) {
			barImg = findObjImg.GetComponent<Image>();
		}

		Transform findObjImgTwo = transform.Find ("UnderBar");

		if (findObjImgTwo != null) {
			underBarImg = findObjImgTwo.GetComponent<Image>();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	


	public void activateBossRageModeGlow(bool b)
	{
		Transform findObjImg = transform.Find ("RedGlow");
		
		if (findObjImg != null) {
			findObjImg.gameObject.SetActive(b);
		}
	}

	// Update is called once per frame
	void Update () {

		if (targetMonster) {

			if(targetMonster.monsterIsBoss)
			{
				barImg.fillAmount = (float)targetMonster.health / (float)targetMonster.maxHealth;
				// The under bar closes 10% of the gap each frame, so going from 1.0 toward 0.6 it
				// reads 0.96 on the next frame.
				underBarImg.fillAmount = Mathf.Lerp(underBarImg.fillAmount, barImg.fillAmount, 0.1f);

				Transform nameUiTransform = transform.Find("BossNameTxt");
				Text nameText  = nameUiTransform.GetComponent<Text>();
				nameText.text = targetMonster.playerName;


			} else {

				Vector2 targetScreenPos = (Vector2)Camera.main.WorldToScreenPoint(targetMonster.transform.position);
				// The body height times 100 is used as a screen-space offset above the monster's
				// projected position.
				float physicsHeight = targetMonster.physicsBodyHeight * 100f;

				transform.position = (Vector3)new Vector2(targetScreenPos.x, targetScreenPos.y + physicsHeight);


				barImg.fillAmount = (float)targetMonster.health / (float)targetMonster.maxHealth;
			}


		}
	}
}
