using UnityEngine;
using System;

/// <summary>
/// The Animation of a weapon's model, played by clip name.
/// </summary>
[Serializable]
public class O_AnimationObj
{
	public GameObject animObj;
	Animation anim;

	public void Init()
	{
		anim = animObj.animation;
	}

	public void Enable()
	{
		anim.enabled = true;
	}

	/// A hidden weapon plays nothing.
	public void Disable()
	{
		anim.Stop();
		anim.enabled = false;
	}

	/// Plays the clip and returns its length in seconds.
	public float InputName(string name)
	{
		anim.Play(name);
		return anim[name].length;
	}
}
