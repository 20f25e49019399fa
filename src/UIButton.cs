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
		setButton(btn, true, ENABLED_GREY);
	}

	public static void disableButton(GameObject btn)
	{
		setButton(btn, false, DISABLED_GREY);
	}

	private static void setButton(GameObject btn, bool enabled, float grey)
	{
		if (btn.collider)
			btn.collider.enabled = enabled;
		if (btn.guiTexture)
		{
			Color c = btn.guiTexture.color;
			btn.guiTexture.color = new Color(grey, grey, grey, c.a);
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
