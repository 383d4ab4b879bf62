/*
 * Animates one piece of confetti in UI space. Awake gives it a random colour, scale, drift, spin
 * and upward speed, and each fixed step moves it along an arc under constant gravity until it
 * drops below y = -500 and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class Ribbon : MonoBehaviour
{
	private const float GRAVITY = 10f;

	private Image RibbonImage;

	private float spdX;

	private float spdY;

	private float spdR;

	private float timer;

	private void Awake()
	{
		// The int overload of Random.Range excludes its maximum, so 0 to 4 picks one of five colours.
		int colorIndex = Random.Range(0, 5);
		RibbonImage = GetComponent<Image>();
		switch (colorIndex)
		{
		case 0:
			RibbonImage.color = Color.red;
			break;
		case 1:
			RibbonImage.color = Color.green;
			break;
		case 2:
			RibbonImage.color = Color.blue;
			break;
		case 3:
			RibbonImage.color = Color.yellow;
			break;
		case 4:
			RibbonImage.color = Color.cyan;
			break;
		}
		spdX = Random.Range(-10f, 10f);
		spdY = Random.Range(15f, 25f);
		spdR = Random.Range(-3f, 3f);
		Vector3 localScale = Vector3.one;
		float scale = Random.Range(0.8f, 1.5f);
		localScale.x = scale;
		localScale.y = scale;
		transform.localScale = localScale;
	}

	private void FixedUpdate()
	{
		timer += Time.fixedDeltaTime;
		// Vertical speed falls linearly with time: with spdY at 20 the ribbon rises for 2 s, then
		// falls faster on each step.
		float fallSpeed = spdY - GRAVITY * timer;
		Vector3 localEulerAngles = transform.localEulerAngles;
		localEulerAngles.z += spdR;
		transform.localEulerAngles = localEulerAngles;
		Vector3 localPosition = transform.localPosition;
		localPosition.x += spdX;
		localPosition.y += fallSpeed;
		transform.localPosition = localPosition;
		// Horizontal drift shrinks by 0.1% on each step.
		spdX *= 0.999f;
		if (localPosition.y < -500f)
		{
			Destroy(gameObject);
		}
	}
}
