/*
 * Hit test for screen-space (GUITexture) buttons: a tap counts on a button only while the button
 * is active, its GUITexture is shown and it has not been disabled through UIButton.
 */
using UnityEngine;

public static class UIKit {

	public static bool CheckPointInsideButton(Vector2 point, GameObject button)
	{
		if (button == null || !button.active)
			return false;
		GUITexture tex = button.guiTexture;
		if (tex == null || !tex.enabled)
			return false;
		if (!UIButton.isEnableButton(button))
			return false;
		return tex.HitTest(new Vector3(point.x, point.y, 0f));
	}
}
