/*
 * Exposes the live component through a static instance, set in Awake and cleared in OnDestroy, and
 * holds inspector-assigned font and sprite references.
 */
using UnityEngine;
using System.Collections;

public class SpriteExample : MonoBehaviour {
	
	static SpriteExample _instance;
	public static SpriteExample instance { get { return _instance; } }

	public FontSheetAsset fontSheetAsset;
	
	public SuSprite spriteToClone;
	public SuSprite MainAtlasSpriteToClone;

	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}


	IEnumerator
	Start()
	{
		return null;
	}

	void SetUVs(int count) 
    {
    }
	
}
