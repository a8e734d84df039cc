using UnityEngine;

//--
// Global access to the reference holders on the scene's "PrefabReferences" object
//--
public class GamePrefabReferences
{
	private static readonly GamePrefabReferences instance = new GamePrefabReferences();

	private SpriteAssetReferences _spritesReferences;

	private GamePrefabReferences()
	{
	}

	//
	// Singleton instance
	//
	public static GamePrefabReferences Instance
	{
		get
		{
			return instance;
		}
	}

	// Found again after a scene change has destroyed the previous holder.
	public SpriteAssetReferences spritesReferences
	{
		get
		{
			if (_spritesReferences == null)
			{
				GameObject prefabRefs = GameObject.Find("PrefabReferences");
				if (prefabRefs)
				{
					_spritesReferences = prefabRefs.GetComponent<SpriteAssetReferences>();
				}
			}
			return _spritesReferences;
		}
	}
}
