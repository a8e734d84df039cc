/*
 * A treasure chest target that opens after its one hit and pays out gold when the player walks up
 * to it. The hit schedules openChest 0.1 s later. openChest plays the open animation, shows the
 * opened effect, stops the player's controller colliding with the chest and sets chestIsOpen.
 * Update then polls the player's horizontal distance. Within 1.2 units, activateCollectVFX rolls
 * the gold, shows it as text, destroys both gold effects and, if removeWhenFinished is set,
 * removes the chest about 1.8 s later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameStageTreasureChest : AttackableObject {

	public TreasureChestRewardType treasureType;

	public GameObject goldVFX;
	public GameObject goldChestOpenedVFX;
	public GameObject goldPickupVFX;

	bool chestIsOpen;

	public bool removeWhenFinished;

	[NonSerialized]
	public int goldValue;

	void Start () {

	}

	public override void objectWasAttacked() {
		// This check runs before base.objectWasAttacked sets the collected flag, so a repeated
		// call cannot schedule the opening twice.
		if (objectHasBeenCollected){
			return;
		}
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () => {
            openChest();
        }));
		base.objectWasAttacked ();
	}

	private void openChest(){
		
		Animation chestAnim = GetComponent<Animation>();
		if(chestAnim != null ){
			chestAnim.Play();
		}

		Animator animt = GetComponentInChildren<Animator>();
		if (animt != null) {
			animt.SetTrigger ("Open");
		}
		

		chestIsOpen = true;

		if(goldChestOpenedVFX != null){
			goldChestOpenedVFX.SetActive(true);
		}

		Physics.IgnoreCollision(gameScene.player.physicsCharacterController, GetComponent<Collider>() , true);
		
		AudioController.Play ("Chest_Gold_Open", transform.position, null);

	}

	private void activateCollectVFX(){
		// Cleared first so that Update stops polling and the payout runs once, even while the
		// player stays near the chest.
		chestIsOpen = false;

		if(goldPickupVFX != null){
			goldPickupVFX.SetActive(true);
		}

		// Assumes the scene is a GameStageScene. For example, a stage reward of 200 yields between
		// 100 and 200 gold after truncation.
		GameStageScene stageScene = (GameStageScene) gameScene;
		//Gold value is 50-100% of the stage's gold reward
		goldValue = (int) (stageScene.gameStageInfo.goldRewardFromStage * Extensions.GetRandomFloatBetween(0.5f, 1.0f));
		
		string goldString = goldValue.ToString() + " Gold";

		Vector3 textPos = transform.position;
		textPos.y += 1.0f;
		gameScene.inGameLayer.addTextInGameSceneWorld ( textPos, "+" + goldString,  GameSceneWorldTextType.kGameSceneWorldTextTypeCollectedCoins);

		if (goldVFX != null) {
			Destroy (goldVFX);
		}

		if (goldChestOpenedVFX != null) {
			Destroy (goldChestOpenedVFX);
		}

		if (removeWhenFinished == true) {
			StartCoroutine(Extensions.DelayWithDurationAndCallback(1.5f, () => {
	            this.removeChest();
	        }));		
		}


		AudioController.Play ("Chest_Gold_Collect", transform.position, null);
	}


	private void removeChest(){

		// The chest is removed from the scene's attackable list before it is destroyed, so that
		// list holds no destroyed chest.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.3f, () => {
            
            gameScene.stageAttackableObjects.Remove(this);
            gameObject.SetActive(false);
			Destroy (gameObject);

        }));

	}



	void Update () {

		if (chestIsOpen == true) {
			// Only the XZ distance counts, so the player's height above or below the chest is
			// ignored.
			if(Extensions.ReturnXZLengthFromVectors (gameScene.player.getLocationFromPhysicsBodyCenter (), transform.position) < 1.2f){
				activateCollectVFX();
			}
		}

	}


	
}
