/*
 * Holds only which kind of tween, alpha, position or rotation, an object uses.
 */
using UnityEngine;

public enum TweenType
{
	TweenAlpha,
	TweenPosition,
	TweenRotation
}

[System.Serializable]
public class BaseTweenObject {
	public TweenType tweenType;
}
