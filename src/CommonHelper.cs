using UnityEngine;

public class CommonHelper
{
	/// <summary>
	/// The rect of that size in the centre of the screen.
	/// </summary>
	public static Rect GetCenterRect(float width, float height)
	{
		return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
	}
}
