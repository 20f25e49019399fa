/*
 * Enables and disables screen-space (GUITexture) buttons, the GUI twin of
 * ThreeDUIButton.disableButton. A disabled button is darkened and stays shown, and its colour is
 * what marks it as disabled: isEnableButton reads it back, and UIKit.CheckPointInsideButton
 * ignores taps on it. A collider on the button, if any, is switched with it as ThreeDUIButton does.
 */
using UnityEngine;

public static class UIButton {

	/// <summary>
	/// Grey levels of the tint for an enabled and a disabled button; the alpha is kept as it is.
	/// </summary>
	private const float ENABLED_GREY = 0.5f;
	private const float DISABLED_GREY = 0.2f;

	public static void enableButton(GameObject btn)
	{
		if (btn.collider)
			btn.collider.enabled = true;
		if (btn.guiTexture)
		{
			Color c = btn.guiTexture.color;
			btn.guiTexture.color = new Color(ENABLED_GREY, ENABLED_GREY, ENABLED_GREY, c.a);
		}
	}

	public static void disableButton(GameObject btn)
	{
		if (btn.collider)
			btn.collider.enabled = false;
		if (btn.guiTexture)
		{
			Color c = btn.guiTexture.color;
			btn.guiTexture.color = new Color(DISABLED_GREY, DISABLED_GREY, DISABLED_GREY, c.a);
		}
	}

	/// <summary>
	/// False for a button without a GUITexture or with the disabled tint, true otherwise.
	/// </summary>
	public static bool isEnableButton(GameObject btn)
	{
		if (btn == null || !btn.guiTexture)
			return false;
		Color c = btn.guiTexture.color;
		return !(c.r == DISABLED_GREY && c.g == DISABLED_GREY && c.b == DISABLED_GREY);
	}
}
