/*
 * Registers itself as SoundFXEvents.SoundFXManager in Awake and clears that reference in
 * OnDestroy, so the static event hooks can reach the live instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundFXManagerScript : MonoBehaviour {

    public List<AudioSource> allSoundFiles;


    void Awake() {
        SoundFXEvents.SoundFXManager = this;
    }


    void OnDestroy() {
        SoundFXEvents.SoundFXManager = null;
    }


    void Start() {


    }

    public void PlaySound(string soundFileName){
        
    }

    
    public void PlayBGMusic(string soundFileName){
        
    }
}
