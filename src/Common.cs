using UnityEngine;

public class Common : MonoBehaviour {
	public static int totalLevelPages = 3;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// iTween.ScaleTo animates to the absolute scaleSize over scaleTime seconds.
	/// </summary>
	public static void scaleAnim(GameObject scaleObject,Vector3 scaleSize,float scaleTime){
		iTween.ScaleTo (scaleObject,scaleSize,scaleTime);
	}
}
