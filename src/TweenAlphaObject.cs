/*
 * Serializable tween settings holding a float target and start value, tagged as an alpha tween.
 */
using UnityEngine;

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject {
	public float tweenValue;
	private float _startValue;
	public float startValue {
		get { return _startValue; }
		set { _startValue = value; }
	}
	public TweenAlphaObject(){
		tweenType = TweenType.TweenAlpha;
	}
}
