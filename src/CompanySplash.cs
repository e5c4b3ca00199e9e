/*
 * Fades this GameObject to full opacity over two seconds with iTween, then loads the "menu" scene
 * once the fade completes.
 */
using UnityEngine;

using VoxelBusters.NativePlugins;

public class CompanySplash : MonoBehaviour {
	// Use this for initialization

	
	void Awake () {
	
	}
	void Start () {
		iTween.FadeTo(gameObject,iTween.Hash("amount",1.0f,"time",2.0,"easetype",iTween.EaseType.linear,"delay",0.1,"oncomplete","done","oncompletetarget",gameObject));
	}
	
	void done()
	{
		Application.LoadLevel("menu");
	}

	void menu () {
	
	}
}
