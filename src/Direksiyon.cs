/*
 * Reads a steering angle from the first touch inside the wheel rect; with no such touch the angle
 * eases back to 0.
 */
using UnityEngine;

public class Direksiyon : MonoBehaviour
{
	// The wheel in touch space.
	public Rect direksiyonAlani;
	public float maksimumDonusAcisi = 90;
	public float geriDonusHizi = 360;

	float aci;

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 dokunus = Input.GetTouch(i).position;
			if (direksiyonAlani.Contains(dokunus))
			{
				// A touch 110 pixels right of centre gives Atan2(-110, 0) = -90 degrees.
				Vector2 fark = dokunus - direksiyonAlani.center;
				// From straight up, counter-clockwise positive.
				aci = Mathf.Clamp(Mathf.Atan2(-fark.x, fark.y) * Mathf.Rad2Deg, -maksimumDonusAcisi, maksimumDonusAcisi);
				return;
			}
		}
		aci = Mathf.MoveTowards(aci, 0, geriDonusHizi * Time.deltaTime);
	}

	public float EgimiAl()
	{
		return aci;
	}
}
