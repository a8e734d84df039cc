/*
 * Spawns slash trail particle effects under a holder transform that is given at construction. Each
 * activate call picks a prefab by slashTrailType and instantiates it at a local offset with a z
 * tilt. It turns the "SlashTrail" child by 90 + verticalAngle about y, sets size, lifetime and
 * colour, emits extra particles, and destroys the effect after trailDur. The global variant places
 * the effect relative to the holder, then detaches it so it stays in world space.
 */
using UnityEngine;

public class SlashTrailEffect {
	
	private GameObject slashTrailVFX;
	private Transform holderTransform;
	
	public SlashTrailEffect(Transform trans) {
		slashTrailVFX = Resources.Load("NinjaSlashTrailVFX") as GameObject;
		holderTransform = trans;

		// The defaults are white and intensity 1, and intensity 1 emits no extra particles.
		overrideColor = Color.white;
		slashIntensityOverride = 1;

	}

	//slash effect type properties
	public SlashTrailEffectType slashTrailType{get;set;}
	
	//params to customize the slash trail model further.
	public Color overrideColor{get;set;}
	public int slashIntensityOverride{get;set;}

	
	public void activateSlashTrailWithParams(Vector3 targetLoc, float trailDur, float tiltAngle, float verticalAngle, float size){
		
		// Resources.Load runs on every call for these types. Other types keep the prefab from the
		// constructor or from the previous call.
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeDefualt) {
			slashTrailVFX = Resources.Load("SlashTrailVFX") as GameObject;
		} 
		
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeStraightTrail) {
		} 
		
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeNinjaCharacterTrail) {
			slashTrailVFX = Resources.Load("NinjaSlashTrailVFX") as GameObject;
		} 
		
		GameObject tempRef = GameObject.Instantiate(slashTrailVFX) as GameObject;
		tempRef.transform.SetParent(holderTransform);
		tempRef.transform.localPosition = targetLoc;
		tempRef.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tiltAngle));
		Transform psTrans = tempRef.transform.Find("SlashTrail");
		psTrans.localRotation = Quaternion.Euler(new Vector3(0,90+verticalAngle,0));
		ParticleSystem pSys = psTrans.GetComponent<ParticleSystem>();
		pSys.startSize = size;
		pSys.startLifetime = trailDur;
		pSys.startColor = overrideColor;
		// Intensity counts the prefab's own burst as one, so intensityOverride 3 emits 2 more
		// particles and values of 1 or lower emit none.
		pSys.Emit(Mathf.Max(0,slashIntensityOverride-1));
		
		Object.Destroy(tempRef, trailDur);
		
	}

	public void activateGlobalSlashTrailWithParams(Vector3 targetLoc, float trailDur, float tiltAngle, float verticalAngle, float size){
		
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeDefualt) {
			slashTrailVFX = Resources.Load("SlashTrailVFX") as GameObject;
		} 
		
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeStraightTrail) {
		} 
		
		if (slashTrailType == SlashTrailEffectType.kSlashTrailEffectTypeNinjaCharacterTrail) {
			slashTrailVFX = Resources.Load("NinjaSlashTrailVFX") as GameObject;
		} 
		
		GameObject tempRef = GameObject.Instantiate(slashTrailVFX) as GameObject;
		tempRef.transform.SetParent(holderTransform);
		tempRef.transform.localPosition = targetLoc;
		tempRef.transform.localRotation = Quaternion.Euler(new Vector3(0,0,tiltAngle));

		// worldPositionStays true keeps the pose computed under the holder, so the trail no longer
		// moves with it.
		tempRef.transform.SetParent(null,true);

		Transform psTrans = tempRef.transform.Find("SlashTrail");
		psTrans.localRotation = Quaternion.Euler(new Vector3(0,90+verticalAngle,0));
		ParticleSystem pSys = psTrans.GetComponent<ParticleSystem>();
		pSys.startSize = size;
		pSys.startLifetime = trailDur;
		pSys.startColor = overrideColor;
		pSys.Emit(Mathf.Max(0,slashIntensityOverride-1));
		
		Object.Destroy(tempRef, trailDur);
		
	}

}
