/*
 * Animates a popup panel as a projectile. When shown, the content launches from one screen height
 * below its resting spot, overshoots and falls onto it while the background fades in. When closed,
 * it hops and falls back below, and then the object deactivates itself. FixedUpdate moves the
 * panel each fixed step while coroutines fade the background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupTransform : MonoBehaviour {
	public GameObject ContentPanel;
	public Image BgPatch;
	public bool AutoClose;
	public float CloseDelay;
	

	Vector3 TargetPos;
	Vector3 StartPosContent;

	float effectTime = 0.8f;

	bool isTransformDone;
	bool isPopupHidden;

	float gravity;
	float upSpeed;
	float downSpeed;
	float timeDisplaced;

	/// <summary>
	/// Timing counts fixed steps, not seconds: with 0.25 s and a 0.02 s fixed step, effectSteps
	/// is 12.5 steps.
	/// </summary>
	void Awake()
	{
		TargetPos = ContentPanel.transform.localPosition;
		isTransformDone = false;
		isPopupHidden = true;

		StartPosContent = ContentPanel.transform.localPosition;
		StartPosContent.y -= Screen.height;

		gravity = 40;
		timeDisplaced = 0;
		effectTime = 0.25f;

		float effectSteps = effectTime / Time.fixedDeltaTime;

		// Places the panel 1.05 screen heights up at effectSteps while descending. Example: height
		// 1000 and 12.5 steps give 4175 / 12.5 = 334 per step, peaking near step 8 and landing on
		// the target at about step 13.
		upSpeed = (Screen.height * 1.05f + (0.5f * gravity * (effectSteps * effectSteps))) / effectSteps;

		downSpeed = -(upSpeed - (gravity * effectSteps));
	}

	void OnEnable()
	{
		ShowPopup();
	}
	public void ShowPopup()
	{
		ContentPanel.transform.localPosition = StartPosContent;
		isTransformDone = false;
		isPopupHidden = false;
		Color col=BgPatch.color;
		col.a= 0;
		BgPatch.color=col;

		timeDisplaced = 0;
		StartCoroutine(AppearBg());
	}

	public void OnClosePopUp()
	{
		isPopupHidden = true;
		StartCoroutine(HideBg());
	}

	void FixedUpdate()
	{
		if(!this.gameObject.activeInHierarchy)
			return;

		Vector3 localpos = ContentPanel.transform.localPosition;

		if(!isTransformDone)
		{
			timeDisplaced++;
			float dY = (upSpeed * timeDisplaced) - (0.5f * gravity * (timeDisplaced * timeDisplaced));
			localpos.y = StartPosContent.y + dY;
			
			// Snaps only once the panel is falling and has reached the target, so passing the
			// target on the way up does not end the move.
			if((upSpeed - (gravity * timeDisplaced) < 0 && localpos.y <= TargetPos.y))
			{
				localpos = TargetPos;
				isTransformDone = true;
				timeDisplaced = 0;
			}
			ContentPanel.transform.localPosition = localpos;
		}
		else
		{
			// A close requested during the entrance waits here until the entrance lands.
			if(isPopupHidden)
			{
				timeDisplaced++;
				float dY = (downSpeed * timeDisplaced) - (0.5f * gravity * (timeDisplaced * timeDisplaced));
				localpos.y = TargetPos.y + dY;
			
				if((downSpeed - (gravity * timeDisplaced) < 0 && localpos.y <= StartPosContent.y))
				{
					localpos = StartPosContent;
					isTransformDone = false;
					timeDisplaced = 0;
					this.gameObject.SetActive(false);
				}
				ContentPanel.transform.localPosition = localpos;
			}
		}
	}

	IEnumerator AppearBg()
	{
		Color col=BgPatch.color;
		// At +0.06 per fixed step the alpha passes 199.4/255 after 14 steps, then is clamped to
		// exactly 200/255.
		while(col.a*255<=199.4f)
		{
			col.a+=0.06f;
			BgPatch.color=col;
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		col.a=200f/255f;
		BgPatch.color=col;
		if(AutoClose)
		{
			// With AutoClose, the hide starts CloseDelay seconds after the fade-in completes.
			yield return new WaitForSeconds(CloseDelay);
			OnClosePopUp();
		}
		yield return null;
	}

	IEnumerator HideBg()
	{
		Color col=BgPatch.color;
		while(col.a*255>0)
		{
			col.a-=0.06f;
			BgPatch.color=col;
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		col.a=0;
		BgPatch.color=col;
		yield return null;
	}
}
