/*
 * Spins an image 5 degrees per physics step and, every interval seconds, cycles the label's
 * trailing dots through none, one, two and three.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingRotator : MonoBehaviour
{
	public Image RotaeImage;

	public float interval = 0.3f;

	public Text LoadingText;

	private string baseText;

	private string dots;

	private float timer;

	private void Awake()
	{
		// The original label is kept so the dots are appended to it fresh each time instead of
		// accumulating.
		baseText = LoadingText.text;
		dots = string.Empty;
		timer = interval;
	}

	private void FixedUpdate()
	{
		if (gameObject.activeInHierarchy)
		{
			Vector3 rota = RotaeImage.transform.localEulerAngles;
			rota.z += 5f;
			RotaeImage.transform.localEulerAngles = rota;
			// Counts down by fixedDeltaTime because this runs once per physics step.
			timer -= Time.fixedDeltaTime;
			if (timer <= 0f)
			{
				if (dots.Equals(string.Empty))
				{
					dots = ".";
				}
				else if (dots.Equals("."))
				{
					dots = "..";
				}
				else if (dots.Equals(".."))
				{
					dots = "...";
				}
				else if (dots.Equals("..."))
				{
					dots = string.Empty;
				}
				LoadingText.text = baseText + dots;
				timer = interval;
			}
		}
	}
}
