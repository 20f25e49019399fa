/*
 * Base of the screen controllers and touch-driven widgets. Each frame Update copies every touch
 * into one reused UITouch and hands it to OnTouchBegan, OnTouchMoved or OnTouchEnded by its
 * phase; subclasses override those and use raycastTouch to find the object under a screen point.
 */
using UnityEngine;

public class UIViewController : MonoBehaviour {

	/// <summary>
	/// Made here rather than in Awake, since several subclasses hide Awake with their own.
	/// </summary>
	private UITouch uiTouch = new UITouch();

	public virtual void Awake()
	{
	}

	/// <summary>
	/// Stationary and canceled touches are passed to no handler.
	/// </summary>
	public virtual void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			uiTouch.ConvertTouch(touch);
			switch (uiTouch.phase)
			{
			case TouchPhase.Began:
				OnTouchBegan(uiTouch);
				break;
			case TouchPhase.Moved:
				OnTouchMoved(uiTouch);
				break;
			case TouchPhase.Ended:
				OnTouchEnded(uiTouch);
				break;
			}
		}
	}

	public virtual void OnTouchBegan(UITouch touch)
	{
	}

	public virtual void OnTouchMoved(UITouch touch)
	{
	}

	public virtual void OnTouchEnded(UITouch touch)
	{
	}

	/// <summary>
	/// The GameObject whose collider is hit first by a ray from the main camera through the given
	/// screen point, or null when nothing is hit or there is no main camera.
	/// </summary>
	protected GameObject raycastTouch(Vector2 position)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return null;
		Ray ray = cam.ScreenPointToRay(new Vector3(position.x, position.y, 0f));
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
			return hit.collider.gameObject;
		return null;
	}
}
