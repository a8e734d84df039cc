/*
 * Holds data for one magnet lightning bolt: a target ID, an attached object and the active bolt.
 */
using com.spacepuppyeditor;
using UnityEngine;

using DigitalRuby.ThunderAndLightning;

using CnControls;

using Fenronix.EventMessager;

class FlyingMageSkill4_MagnetLightningBolt 
{
	public string targetID;
	public GameObject attachTarget;

	public LightningBoltPrefabScript activeLightningBolt;
}
