/*
 * Each Update mutes the engine unless active, and raises pitch with speed: 2 at 10 m/s.
 */
using UnityEngine;

public class CarSound : MonoBehaviour
{
	public bool active = true;

	AudioSource engine;

	void Awake()
	{
		engine = GetComponent<AudioSource>();
	}

	void Update()
	{
		engine.volume = active ? 1 : 0;
		engine.pitch = 1 + rigidbody.velocity.magnitude / 10;
	}
}
