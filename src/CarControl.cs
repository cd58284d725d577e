/*
 * Each Update turns the input fields into velocity along the car's heading. Speed gains gearInput
 * × motorInput × 5 per second. It then drops toward 0 by 10 per second while either brake is above
 * 0, or by 1 per second when coasting, and stays within ±15. The heading turns by steerInput × 15
 * × speed degrees per second, so a standing car doesn't turn.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput = 1;

	public bool crashed;
	public bool outOfTime;
	public bool isclear;
	public bool isCarParked;

	float acceleration = 5;
	float braking = 10;
	float rolling = 1;
	float maxSpeed = 15;
	float turnPerMetre = 15;

	public void OutOfTime()
	{
		outOfTime = true;
	}

	void Update()
	{
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward) + gearInput * motorInput * acceleration * Time.deltaTime;
		if (brakeInput > 0 || handbrakeInput > 0)
			speed = Mathf.MoveTowards(speed, 0, braking * Time.deltaTime);
		else if (motorInput == 0)
			speed = Mathf.MoveTowards(speed, 0, rolling * Time.deltaTime);
		speed = Mathf.Clamp(speed, -maxSpeed, maxSpeed);

		transform.Rotate(0, steerInput * turnPerMetre * speed * Time.deltaTime, 0);
		rigidbody.velocity = transform.forward * speed;

		// CarParkingSpot sets isCarParked; the game reads isclear.
		if (isCarParked)
			isclear = true;
	}

	void OnCollisionEnter()
	{
		crashed = true;
	}
}
