/*
 * Pulls game players toward a center point for a limited time, then optionally destroys itself.
 * Start activates the effect at once or after delayBeforeActive. While active, Update pulls each
 * eligible player every pullInterval seconds until activeTime has passed. A separate lifetime
 * timer destroys the object after aliveTime when removeOnFinish is set, and targetGroup chooses
 * which teams are pulled.
 */
using UnityEngine;

public class GravityEffects : MonoBehaviour {

	public GamePlayerTargetGroup targetGroup = GamePlayerTargetGroup.kTargetsEnemies;
	private LayerMask collideWithLayers;

	public float aliveTime = 1f;
	public float delayBeforeActive = 0f;
	public float activeTime = 1f;
	public float pullRange = 1f;
	public float pullPower = 0.1f;
	public bool removeOnFinish = true;
	
	[System.NonSerialized] public bool effectIsActive;

	public Vector3 centerPointOffset;
	public float centerRadius;
	public MathFunctionType mathCurveFunc = MathFunctionType.kMathFunctionLerp;
	public int mathCurveMultiply = 1;
	public float pullInterval = 0f;

	protected MainGameScene gameScene;

	private float activeTimer = 0f;
	private float aliveTimer = 0f;
	private float pullTimer = 0f;

	// Use this for initialization
	void Awake ()
	{
		GameObject gameSceneObj = GameObject.FindGameObjectWithTag ("GameSceneManager");
		
		if (gameSceneObj != null) {
			gameScene = gameSceneObj.GetComponent<MainGameScene>();
		}

		// set collide with layers
		// if target monster
		if (targetGroup == GamePlayerTargetGroup.kTargetsEnemies) {
			// targetGroup is read in Awake, so it has to be set before then, for example in the
			// inspector.
			collideWithLayers = collideWithLayers | (1 << LayerMask.NameToLayer ("COL_MONSTERS"));
		}

		// if target main player
		if (targetGroup == GamePlayerTargetGroup.kTargetHeroes) {
			collideWithLayers = collideWithLayers | (1 << LayerMask.NameToLayer ("COL_MAINPLAYER"))
				| (1 << LayerMask.NameToLayer ("COL_PETS"));
		}

		if (targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
			// Unlike the two cases above, the all-players case assigns the mask outright instead
			// of adding layers to it.
			collideWithLayers = (1 << LayerMask.NameToLayer ("COL_MONSTERS"))
				| (1 << LayerMask.NameToLayer ("COL_MAINPLAYER")) | (1 << LayerMask.NameToLayer ("COL_PETS"));
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (delayBeforeActive > 0f) {
			
			StartCoroutine(Extensions.DelayWithDurationAndCallback (delayBeforeActive, () => {
				effectIsActive = true;
			}));
			
		} else {
			effectIsActive = true;
		}
	
	}

	void pullGamePlayer(GamePlayer gPlayer)
	{
		Vector3 moveTarget = transform.position;
		// The center is centerPointOffset taken in this object's local space, so it moves and
		// rotates with the effect.
		moveTarget = transform.TransformPoint (centerPointOffset);

		float distFromTarget = Extensions.ReturnXZLengthFromVectors (moveTarget, gPlayer.getLocationFromPhysicsBodyCenter ());
		
		// Only players in the ring between centerRadius and pullRange, measured on the XZ plane,
		// are pulled, and immune players are skipped. Players already inside centerRadius stay
		// where they are.
		if (distFromTarget < pullRange && distFromTarget > centerRadius && !gPlayer.isImmuneToDamage) {

			Vector3 enemyTarget = gPlayer.getLocationFromPhysicsBodyCenter();

			Vector3 diff = moveTarget - enemyTarget;
			diff = diff.normalized;
			// Each pull moves the player pullPower units toward the center over pullInterval
			// seconds. Example: with the center at the origin, a player at (3, 0, 0) and a
			// pullPower of 0.1, the move target is (2.9, 0, 0).
			diff = diff * pullPower;

			gPlayer.MoveGamePlayerOverTime (enemyTarget + diff, pullInterval, mathCurveFunc, mathCurveMultiply);
		}
	}

	void pullGamePlayers()
	{
		if (targetGroup == GamePlayerTargetGroup.kTargetsEnemies || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
			foreach (Monster enemy in gameScene.enemyTeam.ToArray()) {

				pullGamePlayer(enemy);
			}
		}

		if (targetGroup == GamePlayerTargetGroup.kTargetHeroes || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
			foreach (GamePlayer mainPlayerGamePlayer in gameScene.playerTeam.ToArray()) {
				
				pullGamePlayer(mainPlayerGamePlayer);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (effectIsActive) {
			pullTimer += Time.deltaTime;
			
			// With a pullInterval of 0, a pull happens on every active frame.
			if(pullTimer >= pullInterval)
			{
				pullTimer = 0f;
				// move enemies towards center
				pullGamePlayers ();
			}

			
			activeTimer += Time.deltaTime;
			
			if(activeTimer >= activeTime)
			{
				effectIsActive = false;
			}
		}
		
		// The lifetime counts from the first frame whether or not the effect is active, so
		// aliveTime also covers the delay and the active time.
		aliveTimer += Time.deltaTime;
		
		if(aliveTimer >= aliveTime  && removeOnFinish)
		{
			//destroy
			if(gameObject != null)
			{
				Destroy(gameObject);
			}
		}
	}
}
