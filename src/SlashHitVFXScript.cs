/*
 * A plain helper class, not a component. Its constructor loads the hit-effect prefab once. Each
 * hit spawns a copy at a world position, sets the size and lifetime of its "Particle System"
 * child, and destroys it shortly after.
 */
using UnityEngine;

public class SlashHitVFXScript {

	//Implement Behavior Script for All Slash Hit VFXs

	//default slash hit vfx
	private GameObject defaultSlashHitVFXRef;


	//--Dirty Variables--//
	public SlashHitVFXType slashHitType;


	public SlashHitVFXScript() {

		defaultSlashHitVFXRef = Resources.Load("DefualtSlashHitVFX") as GameObject;
		slashHitType = SlashHitVFXType.kSlashHitVFXDefualt;

	}

	public virtual void activateEffectWithParams(Vector3 targetLoc, float hitDur, 
	                                             float size){

		GameObject tempRef = null;

		if (slashHitType == SlashHitVFXType.kSlashHitVFXDefualt) {
			tempRef = GameObject.Instantiate(defaultSlashHitVFXRef) as GameObject;
		} 

		tempRef.transform.position = targetLoc;
		Transform psTrans = tempRef.transform.Find("Particle System");
		ParticleSystem pSys = psTrans.GetComponent<ParticleSystem>();
		pSys.startSize = size;
		pSys.startLifetime = hitDur;
		
		// The extra 0.1 s lets particles that live hitDur seconds finish before their object is
		// removed.
		Object.Destroy(tempRef, hitDur+0.1f);

	}
}
