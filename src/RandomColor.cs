/*
 * Gives this renderer's material a random opaque color once at start.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
	private void Start()
	{
		renderer.material.color = 
			new Color(	Random.value,
						Random.value,
						Random.value );
	}
}
