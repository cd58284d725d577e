/*
 * Each Update recounts the touches inside its pad, giving 0 once no finger is there.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	// The pad in touch space.
	public Rect touchZone;
	public int tapCount;

	void Update()
	{
		tapCount = 0;
		for (int i = 0; i < Input.touchCount; i++)
			if (touchZone.Contains(Input.GetTouch(i).position))
				tapCount++;
	}
}
