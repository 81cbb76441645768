/*
 * Inspector-serialisable pairs of show and hide clips, for animation and for sound.
 */
using UnityEngine;

[System.Serializable]
public class SceneAnimations
{
	public AnimationClip	_acShow;
	public AnimationClip	_acHide;
}

[System.Serializable]
public class SceneSounds
{
	public AudioClip	_acShow;
	public AudioClip	_acHide;
}
