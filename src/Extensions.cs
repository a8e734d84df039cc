global using ExtensionMethods;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ExtensionMethods;

///<summary>
/// Extension Method class will consol transforms
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Depth-first search that returns the target itself if it matches, otherwise the first match
	/// in child order. Returns null when nothing matches.
	/// </summary>
	static public Transform SearchForChildInHeirarchy( this Transform target , string name){
		if ( target.name == name ){
			return target;
		}
		for( int i = 0 ; i < target.childCount ; i ++ ){
			Transform t = SearchForChildInHeirarchy( target.GetChild( i ) , name );
			if ( t != null ){
				return t;
			}
		}
		return null;
	}
	
	///<summary>
  /// Matches the transform's location to another transform
  /// </summary>
	static public void MatchTransformToOtherTransformPos( 
  this Transform tran1 , Transform otherTranform ){
		tran1.position = otherTranform.position;
	}

  ///<summary>
  /// Matches the transform's location and rotation to another transform
  /// </summary>
	static public void MatchTransformToOtherTransformPosRot( 
  this Transform tran1 , Transform otherTranform ){
    tran1.position = otherTranform.position;

    tran1.rotation = Quaternion.Euler( otherTranform.rotation.eulerAngles );
  }
  
  ///<summary>
  /// Matches the transform's location, rotation and scale
  /// to another transform
  /// </summary>
	static public void MatchTransformToOtherTransformPosRotScale( 
	this Transform tran1 , Transform otherTranform ){
    // Scale is copied as localScale, so the scale matches in world space only when both parents
    // are scaled alike.
    MatchTransformToOtherTransformPosRot( tran1 , otherTranform );
    tran1.localScale = otherTranform.localScale;
	}

  ///<summary>
  /// Clones anything that is serializable
  /// </summary>
	static public T SerializedClone<T>(this T source)
  {
    // Checks the static type T, not the runtime type, and runs before the null check, so a null of
    // a non-serializable type still throws.
    if (!typeof(T).IsSerializable)
    {
      throw new ArgumentException("The type must be serializable.", "source");
    }

    // Don't serialize a null object, simply return the default for that object
    if (object.ReferenceEquals(source, null))
    {
      return default(T);
    }

    // This is a deep copy. Everything reachable from source is serialized, so every referenced
    // type must be serializable too.
    IFormatter formatter = new BinaryFormatter();
    Stream stream = new MemoryStream();
    using (stream)
    {
      formatter.Serialize(stream, source);
      // The stream must be rewound to the start before reading back what was just written.
      stream.Seek(0, SeekOrigin.Begin);
      return (T)formatter.Deserialize(stream);
    }
  }

  
  ///<summary>
  /// Check if the shader is compatible
  /// </summary>
  private static bool isCompatibleMobileShader( string shaderNme ){
    // These are the shaders whose materials the preset getters and setters accept. The match is
    // exact and case-sensitive.
    string[] shaders = {
      "Custom/MobileDiffuseWithOptions",
      "Custom/MobileBumpedDiffuseWithOptions",
      "Custom/MobileDiffuseWithAlphaCutout",
      "Custom/MobileDiffuseWithScrollOverlay"
    };
    foreach( string shader  in shaders ){
      if ( shader.Equals( shaderNme ) ){
        return true;
      }
    }
    return false;
  }

  ///<summary>
  /// Sets a custom mobile diffuse shader presets
  /// </summary>
  static public void SetCustomMobileDiffuseShaderColorPresets( 
  this GameObject obj , MobileDiffuseShaderPresets presets ){
    // Only renderers on this object are read, not those on its children.
    Renderer[] rends = obj.transform.GetComponents< Renderer >();

    foreach( Renderer r in rends){
      foreach( Material m in r.materials ){
        if ( isCompatibleMobileShader( m.shader.name ) ) {
          m.SetColor( "_TintColor" , presets.tintColor );
          m.SetFloat("_Brightness" , presets.brightness );
          m.SetFloat("_Saturation" , presets.saturation );
          m.SetFloat("_Contrast" , presets.contrast );
        }
      }
    }
  }

  
	///<summary>
  /// Sets a custom mobile diffuse shader presets
  /// </summary>
  static public void SetCustomMobileDiffuseShaderColorPresets( 
  this GameObject obj , MobileDiffuseShaderPresets[] presets ){
    Renderer[] rends = obj.transform.GetComponents< Renderer >();
    
    // Presets are used in renderer-then-material order, the same order the getter returns, so its
    // array can be passed back.
    int count = 0;
    foreach( Renderer r in rends){
      foreach( Material m in r.materials ){
        if ( isCompatibleMobileShader( m.shader.name ) ) {
          // When there are too few presets, materials already set stay changed. Extra presets are
          // ignored.
          if ( count >= presets.Length){
            Debug.Log("Error setting shader color presets. Array does not match gameObject shader presets");
            return;
          }
          m.SetColor( "_TintColor" , presets[ count ].tintColor );
          m.SetFloat("_Brightness" , presets[count].brightness );
          m.SetFloat("_Saturation" , presets[count].saturation );
          m.SetFloat("_Contrast" , presets[count].contrast );
          count ++;
        }
      }
    }
  }
  
  ///<summary>
  /// Gets a custom mobile diffuse shader presets
  /// </summary>
    static public MobileDiffuseShaderPresets[] GetCustomMobileDiffuseShaderColorPresets( this GameObject obj ){
    // Returns one entry per compatible material in renderer-then-material order, or an empty array
    // when there are none.
    Renderer[] rends = obj.transform.GetComponents< Renderer >();

    List< MobileDiffuseShaderPresets > presets 
    = new List< MobileDiffuseShaderPresets >();
   
    int count = 0;
    foreach( Renderer r in rends){
      foreach( Material m in r.materials ){
        
        if ( isCompatibleMobileShader( m.shader.name ) ) {
          MobileDiffuseShaderPresets preset; 
              preset = new MobileDiffuseShaderPresets();
              preset.tintColor = m.GetColor("_TintColor");
              preset.brightness = m.GetFloat("_Brightness");
              preset.saturation = m.GetFloat("_Saturation");
              preset.contrast = m.GetFloat("_Contrast");
          presets.Add( preset );
        }
                    
      }
    }
    return presets.ToArray();
  }


  ///<summary>
  /// Gets the distance between two Vector3s discounting the y
  /// </summary>
	public static float ReturnXZLengthFromVectors( this Vector3 v1 , Vector3 v2){
		// set the v1.y = 0 and v2.y = 0
		v1.y = 0;
		// Example: (0,5,0) and (3,0,4) give 5.
		v2.y = 0;
		// return the distanc between the two vectors
		return (v1-v2).magnitude;
	}
  
  
  /// <summary>
  /// Returns an angle based on a Vector2
  /// </summary>
  public static float AngleFromVector2( Vector2 p_vector2 ) {
		float ang;		
		
	  if ( p_vector2.x < 0 ) {
		  // Atan2(x, y) measures clockwise from +y, and negative results are shifted into 0..360.
		  // For example, (0,1) gives 0, (1,0) gives 90, (-1,0) gives 270 and (0,-1) gives 180.
		  ang = 360 - Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg * -1;
	  }
	  else {
		  ang = Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg;
	  }
    
    return ang;
  }
  
  ///<summary>
  /// Waits an amount of seconds then calls back
  /// </summary>
	public static IEnumerator DelayWithDurationAndCallback(float seconds , System.Action callback) {
		// WaitForSeconds uses scaled time. The callback runs once and must not be null.
		yield return new WaitForSeconds(seconds);
		callback();
  }
  
  ///<summary>
  /// Fades out a sprite
  /// </summary>
 	public static IEnumerator FadeOutSprite( SpriteRenderer rend , float time , System.Action finCallBack ){
    float index = 0.0f;
    // A time of 0 makes the rate infinite, so the loop ends after one frame.
    float rate = 1.0f/time; 
 
 	while ( index < 1.0f ) { 
 		index += rate * Time.deltaTime;
    
 		if ( rend != null){
 			// Alpha runs from 1 toward 0 whatever the sprite's starting alpha was.
 			rend.color = new Color(rend.color.r , rend.color.g , rend.color.b , 1 - index ); 
 		}
 		else {
 			Debug.Log("Error. Trying to access null sprite renderer");
 		}
 	 	yield return 0;
 	} 
  
  // Called even when the renderer was null during the fade.
  finCallBack();
  }
  
  
  ///<summary>
  /// Repeats a callback a number of times
  /// </summary>
  public static IEnumerator RepeatTimesWithDelayAndCallback(int times , 
                                                            float delay , 
                                                            System.Action callback ) {
    // The delay comes before each call, so the first call happens after one delay. A times value
    // of 0 or less makes no calls.
    for (int i = 0; i < times ; i ++ ){
      yield return new WaitForSeconds(delay);
      callback();
    }
  }
  
  ///<summary>
  /// This should be used when trying to move a character instead of the transform
  /// </summary>
	public static IEnumerator MoveCharacterOverTime( this CharacterController charController , Vector3 startPos , Vector3 endPos , float dur ){
    
    float rate = 1.0f / dur;
    float index = 0.0f;

    Vector3 newPos = startPos;
    Vector3 oldPos = startPos;

    while( index < 1.0f){
      newPos = Vector3.Lerp( startPos , endPos , index );
      if ( charController != null ){
        // Moves by per-frame deltas through Move, so collisions apply and the character can be
        // stopped short of endPos.
        charController.Move( newPos - oldPos );
      }
      oldPos = newPos;

      index += rate * Time.deltaTime;
      yield return 0;
    }
    if ( charController != null ){
      // The last Lerp step ends before index reaches 1, so this step covers what remains.
      charController.Move( endPos - oldPos );
    }
  }

  ///<summary>
  /// Moves the transform from its local position to the endPos over duration
  /// </summary>
  public static IEnumerator MoveTransformToLocWithDur( this Transform tran , Vector3 endPos , float dur ){

    float rate = 1.0f / dur;
    float index = 0.0f;
    
    Vector3 startPos = tran.localPosition;

    Vector3 newPos = startPos;
    Vector3 oldPos = newPos;

    while( index < 1.0f){
      newPos = Vector3.Lerp( startPos , endPos , index );
      // Adds per-frame deltas rather than setting the position, so other movement applied
      // meanwhile is kept. endPos is in local space.
      tran.localPosition += newPos - oldPos;
      oldPos = newPos;

      index += rate * Time.deltaTime;
      yield return 0;
    }
    tran.localPosition += endPos - oldPos;
  }

  public static IEnumerator MoveGlobalTransformToLocWithDur( Transform tran , Vector3 endPos , float dur ){
    
    float rate = 1.0f / dur;
    float index = 0.0f;
    
    Vector3 startPos = tran.position;
    
    Vector3 newPos = startPos;
    Vector3 oldPos = newPos;
    
    while( index < 1.0f){
      newPos = Vector3.Lerp( startPos , endPos , index );
      // Same delta approach as above, with endPos in world space.
      tran.position += newPos - oldPos;
      oldPos = newPos;
      
      index += rate * Time.deltaTime;
      yield return 0;
    }
    tran.position += endPos - oldPos;
  }



	public static int GetNumberFromString( string str ){
	    // All digits are joined regardless of position: "a1b2" gives 12 and "-5" gives 5. No
	    // digits, or too many to fit an int, gives 0. A null string throws.
	    string result = new string(str.Where(char.IsDigit).ToArray());
	    int num;
	    int.TryParse(result, out num);
			return num;
	}
	
	///<summary>
  /// Turns an integer into a decimal place styled string
  /// EG. 7957202 becomes "7,957,202"
  /// </summary>
	public static string GetDecimalStyleStringFromInt( this int i ){
		// n0 uses the current culture's group separator, so the comma appears only in cultures
		// that use one.
		string val = string.Format("{0:n0}", i);
		return val;
	}

	///<summary>
  /// Turns a float into a decimal place styled string with one decimal,
  /// or none when the fraction is below 0.1
  /// </summary>
  public static string GetDecimalStyleStringFromFloat( this float floatNum ){
    
    string val = string.Format("{0:n1}", floatNum );
    
    // Truncation keeps the sign, so negatives work too: 3.05 and -2.05 print as "3" and "-2",
    // while 3.96 prints as "4.0".
    if ( Mathf.Abs( floatNum - (int)floatNum ) < 0.1f){
      val = string.Format("{0:n0}", floatNum );
    }
    return val;
  }

  ///<summary>
  /// Converts an integer of seconds to a string foramtted as d:hh:mm:ss
  /// </summary>
	public static string GetTimeStringFormattedFromSeconds( this int totalSeconds ){

    // minToSeconds holds 3600 (one hour) and hourToSeconds holds 86400 (one day). These are the
    // thresholds below.
    int minToSeconds = 1 * 3600; 
    int hourToSeconds = minToSeconds * 24; 

    TimeSpan time = TimeSpan.FromSeconds( totalSeconds );

    string timeString = string.Format ("{0:D1}:{1:D2}:{2:D2}:{3:D2}", 
                                        time.Days,
                                        time.Hours, 
                                        time.Minutes, 
                                        time.Seconds);

    // The shape depends on size: 125 gives "2:05", 3725 gives "01:02:05" and 90061 gives
    // "1:01:01:01".
    if ( totalSeconds < minToSeconds ){
      timeString = string.Format ("{0:D1}:{1:D2}", 
                                        time.Minutes, 
                                        time.Seconds);
    }
    else if ( totalSeconds < hourToSeconds ){
        timeString = string.Format ("{0:D2}:{1:D2}:{2:D2}", 
                                          time.Hours, 
                                          time.Minutes, 
                                          time.Seconds);
    }

    return timeString;
  }

  ///<summary>
  /// Converts an integer of seconds to a 24H string time
  /// ex 78398 = "21:46:38"
  /// assumes that the time is less than a day ie only uses Hours:Mins:Secs
  /// </summary>
	public static string Get24HFormatTimeStringFromSeconds( int totalSeconds ){

    // Hours wrap at 24, so 90000 gives "01:00:00" and the day is dropped.
    TimeSpan time = TimeSpan.FromSeconds( totalSeconds );
    string timeString = string.Format ("{0:D2}:{1:D2}:{2:D2}", 
                                        time.Hours, 
                                        time.Minutes, 
                                        time.Seconds);
    return timeString;
  }
  
  ///<summary>
  /// Returns a random unique string every call.
  /// Useful for getting an id for backend purposes.
  /// "e04b964a-2810-46ae-adb4-d4363be1b455"
  /// "fffcf9e3-8123-4495-84a1-e5b2c6e3d60d"
  /// </summary>
	public static string RandomString(){
   // A GUID in its default 36-character hyphenated form.
   return System.Guid.NewGuid().ToString();
  }
  
  ///<summary>
  /// Returns a random int inlcuding range values
  /// </summary>
	public static int GetRandomIntBetween( int min , int max ){
    // The int Range excludes max, hence the +1, so (1, 6) can return 6. Max must be below
    // int.MaxValue.
    int rand = UnityEngine.Random.Range( min , max + 1 );
    return rand;
  }

  ///<summary>
  /// Returns a random float between range
  /// </summary>
  public static float GetRandomFloatBetween( float min , float max ){
    // The float Range can return either end.
    float rand = UnityEngine.Random.Range( min , max );
    return rand;
  }

  ///<summary>
  /// Returns true if chance value should cause a success
  /// If chanceValue 90 , then will return true 90% of the time 
  /// </summary>
  public static bool GetSuccessResultFromChanceOutOf100( 
  this float chanceValue ){
    float rand = GetRandomFloatBetween( 0 , 100 );
    // A chanceValue of 0 never succeeds and one above 100 always does.
    return rand < chanceValue;
  }
}
