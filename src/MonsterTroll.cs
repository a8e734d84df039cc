/*
 * A troll monster with two attacks. Attack 1 is a ground smash spawned as particle effects in
 * front of the troll. Attack 2 is a pair of timed slash trails that also spawns a hit effect on
 * the target. Awake sets the speed, registers both attacks and creates the slash trail maker.
 * setMonsterLevelAndVersion then picks a material and an effect colour per version, and the trails
 * and ground smashes both read that colour. Hit checks measure the target's horizontal distance
 * from a point in front of the body.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MonsterTroll : Monster{

	public GameObject groundSmashVFXReference;

	private SlashTrailEffect slashTrailMaker;
	public GameObject slashHitVFX;

	public Color vfxOverrideColor;	

    public MonsterTroll() { }

    protected override void Awake () {

        base.Awake ();

        movementSpeed = 2.0f;
        
        // The last argument is the attack number, 1 and 2, that atkNumber is matched against in
        // the hit and effect methods below.
        createMonsterAttack(30, 2.0f, 0.0f, 2.0f, 1);
		createMonsterAttack(25, 2.5f, 0.0f, 3.0f, 2);
        
		// Created in Awake because setMonsterLevelAndVersion writes its colour and intensity, so
		// it must exist before that call.
		slashTrailMaker = new SlashTrailEffect(transform);
		slashTrailMaker.slashTrailType = SlashTrailEffectType.kSlashTrailEffectTypeDefaultTrail;
	}

	protected override void Start () {
		base.Start();
		AudioController.Play ("Troll_Growl_1", transform.position, null);
	}

	public override void killGamePlayer() {
		base.killGamePlayer ();
		AudioController.Play ("Troll_Dying_1", transform.position, null);
	}

	public override void playRunSound() {
		AudioController.Play ("Troll_Run_1", transform.position, null);
	}


	public override void setMonsterLevelAndVersion(int lvl, int vrsn) {
		base.setMonsterLevelAndVersion (lvl, vrsn);

		//Change color:		
		Transform objTransform = transform.Find("BodyMesh");
		// Expects a child named BodyMesh that has a Renderer; Find returns null if there is none.
		Renderer rdr = objTransform.GetComponent<Renderer>();

		// Versions below 10 get a zero-padded name. For example, version 3 loads troll-03 and
		// version 12 loads troll-12 from Resources.
		string ptfileName ="troll-0" + monsterVersion;
		if (monsterVersion >= 10) {
			ptfileName = "troll-" + monsterVersion;
		}
        Material mt = Resources.Load<Material>(ptfileName);
        
        rdr.material = mt;

		// Colours are written on a 0-255 scale and divided by 255 below. Versions outside 1-9 keep
		// white with slash intensity 4.
		vfxOverrideColor = new Color(255.0f, 255.0f, 255.0f, 255.0f);
		int slashIntensity = 4;

		if (monsterVersion == 1) { vfxOverrideColor = new Color(255.0f, 130.0f, 50.0f, 255.0f); }
		if (monsterVersion == 2) { vfxOverrideColor = new Color(90.0f, 255.0f, 70.0f, 255.0f); }
		if (monsterVersion == 3) { vfxOverrideColor = new Color(130.0f, 60.0f, 255.0f, 255.0f); slashIntensity = 5; }
		if (monsterVersion == 4) { vfxOverrideColor = new Color(000.0f, 170.0f, 255.0f, 255.0f); }
		if (monsterVersion == 5) { vfxOverrideColor = new Color(80.0f, 255.0f, 65.0f, 255.0f); }
		if (monsterVersion == 6) { vfxOverrideColor = new Color(000.0f, 85.0f, 255.0f, 255.0f); slashIntensity = 5; }
		if (monsterVersion == 7) { vfxOverrideColor = new Color(255.0f, 100.0f, 100.0f, 255.0f); }
		if (monsterVersion == 8) { vfxOverrideColor = new Color(105.0f, 255.0f, 80.0f, 255.0f); }
		if (monsterVersion == 9) { vfxOverrideColor = new Color(080.0f, 175.0f, 255.0f, 255.0f); }
		
		// Dividing by 255 turns version 1's (255, 130, 50, 255) into about (1.0, 0.51, 0.20, 1.0).
		vfxOverrideColor /= 255.0f;

		slashTrailMaker.overrideColor = vfxOverrideColor;
		slashTrailMaker.slashIntensityOverride = slashIntensity;
	}

	public override void playDeathSound() {

	}
	
	
	public override void checkIfHitTargetWithAttackNumber(int atkNumber) {

		if (! isTargetPlayerAttackable ()) {
			return;
		}

		// Converts the yaw from degrees to radians. Its sine and cosine give the facing direction
		// on the XZ plane, with 0 degrees facing +Z.
		float bodyAngle = 2.0f * Mathf.PI * this.transform.rotation.eulerAngles.y / 360.0f;

		// Attack 1 checks a 1.75 radius centred 1 unit ahead of the body, and attack 2 a tighter
		// 1.2 radius centred 1.2 units ahead.
		float hitCenterFromBody = 1.0f;
		float maxDist = 1.75f;

		if (atkNumber == 2) {
			hitCenterFromBody = 1.2f;
			maxDist = 1.2f;
		}

		Vector3 hitCenter = new Vector3 (
            this.transform.position.x + Mathf.Sin (bodyAngle)*hitCenterFromBody , 
            0.0f , 
            this.transform.position.z + Mathf.Cos (bodyAngle)*hitCenterFromBody 
		);

		// Only the horizontal distance is compared, so a target at any height inside the radius is
		// hit.
		float dist = Extensions.ReturnXZLengthFromVectors(hitCenter, targetPlayer.transform.position);

		if(dist < maxDist){
			attackDidHitTargetPlayer(atkNumber);
		}

	}

	public override void attackDidHitTargetPlayer(int atkNumber) {

		// The damage is attackDamage, set by the base class for the current attack. The survival
		// result is not acted on here.
		bool targetStillAlive = targetPlayer.sufferDamageFromGamePlayer (this, attackDamage);
		
		if (targetStillAlive == false) {
			
		}

		// Only the slash attack spawns a hit effect, placed at the target's body centre.
		if (atkNumber == 2) {
			GameObject hitVFX = (GameObject)Instantiate(slashHitVFX);
			hitVFX.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
		}
	}



	public override void activateAttack() {

		base.activateAttack ();
		
		// Passes the current targetAttackNumber so that the visuals for the attack just activated
		// start along with it.
		this.activateAttackVisualEffects (targetAttackNumber);

	}


	//For animation event:
	public override void activateAttackVisualEffects(int atkNumber) {
		
		// The smash is delayed 0.55 s through Invoke, which finds the private method by its name
		// string, so renaming activateGroundSmash would stop the smash from spawning.
		if (atkNumber == 1) {

			//Activate ground smash:
			Invoke("activateGroundSmash", 0.55f);

			AudioController.Play("Troll_Attack_1");
		}

		if (atkNumber == 2) {
			//Activate slash:
			this.activateSlashes();
			AudioController.Play("Troll_Attack_2");
		}

	}


	private void activateSlashes() {

		float utilDur = 0.2f;

        // Both slashes aim at a point 1.5 units up and last 0.2 s. They fire 0.28 s and 0.57 s
        // after the attack, at angles of -20 and -170.
        Vector3 targLoc = new Vector3(0.0f, 1.5f * 1.0f, 0.0f);
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.28f, () => {
            this.slashTrailMaker.activateSlashTrailWithParams(targLoc, utilDur, -20.0f, 00.0f, 1.2f);
        }));

		Vector3 targLoc2 = new Vector3(0.0f, 1.5f * 1.0f, 0.0f);
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.57f, () => {
            this.slashTrailMaker.activateSlashTrailWithParams(targLoc2, utilDur, -170.0f, 00.0f, 1.4f);
        }));

	}

	
	private void activateGroundSmash() {

		//Spawned ground smashes
		int numSmashes = 1;
		
		// Versions 3 and 6 spawn two smashes at the same spot, and all others spawn one. This
		// colour is already on the 0-1 scale and is used only for the light particle.
		Color groundSmashColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		if (monsterVersion == 1) { groundSmashColor = new Color(1.0f, 0.3f, 0.1f, 1.0f); }
		if (monsterVersion == 2) { groundSmashColor = new Color(0.0f, 1.0f, 0.0f, 1.0f); }
		if (monsterVersion == 3) { groundSmashColor = new Color(0.3f, 0.2f, 1.0f, 1.0f); numSmashes = 2; }
		if (monsterVersion == 4) { groundSmashColor = new Color(0.0f, 0.6f, 1.0f, 1.0f); }
		if (monsterVersion == 5) { groundSmashColor = new Color(0.0f, 1.0f, 0.0f, 1.0f); }
		if (monsterVersion == 6) { groundSmashColor = new Color(000.0f, 0.25f, 0.9f, 1.0f); numSmashes = 2; }
		if (monsterVersion == 7) { groundSmashColor = new Color(1.0f, 0.2f, 0.2f, 1.0f); }
		if (monsterVersion == 8) { groundSmashColor = new Color(000.0f, 0.7f, 0.0f, 1.0f); }
		if (monsterVersion == 9) { groundSmashColor = new Color(0.2f, 0.7f, 1.0f, 1.0f); }

        // The facing is offset by 10 degrees, and the smash sits 1.2 units from the body centre in
        // that direction.
        float bodyAngle = 2.0f * Mathf.PI * (this.transform.rotation.eulerAngles.y - 10.0f) / 360.0f;
        
        float smashScaleRate = 1.2f;

        float heiAdd = 00.1f;

		Vector3 smashLoc = new Vector3(Mathf.Sin (bodyAngle) * smashScaleRate, 0.0f, Mathf.Cos (bodyAngle) * smashScaleRate);

		smashLoc += this.getLocationFromPhysicsBodyCenter();

		for (int i = 0; i < numSmashes; i++) {


			GameObject newSmash = (GameObject)Instantiate(groundSmashVFXReference);
			
			// The height is resampled from the ground at the smash's XZ point, plus 0.1, so the
			// effect sits on uneven terrain.
			newSmash.transform.position = new Vector3(smashLoc.x, gameScene.getGroundHeightFromXZLoc(smashLoc.x, smashLoc.z) + heiAdd, smashLoc.z);
			
			ParticleSystem[] psArray = newSmash.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem ps in psArray){
				// Each particle system takes the version's RGB and keeps its own alpha. The one
				// named ParticleLight is overwritten with groundSmashColor.
				ps.startColor = new Color(vfxOverrideColor.r, vfxOverrideColor.g, vfxOverrideColor.b, ps.startColor.a);				
				if(ps.gameObject.name.Equals("ParticleLight")){
					ps.startColor = groundSmashColor;		
				}
			}
			
		}

	}

	
	protected override void Update () {

		base.Update ();
	}



}
