/*
 * Serializable tween settings holding a Vector3 target and start value, tagged as a position
 * tween.
 */
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject {
	public Vector3 tweenValue;
	private Vector3 _startValue;
	public Vector3 startValue {
		get { return _startValue;}
		set {_startValue = value;}
	}
	public TweenPositionObject(){
		tweenType = TweenType.TweenPosition;
	}
}
