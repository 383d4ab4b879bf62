/*
 * Animates a wicket-keeper by switching between four clips: idle, sitting, a normal keep and a
 * jumping keep. Start gives every clip the bowling team's colour and material, then plays idle.
 * SetKeepBall picks a keep type and a mirror flag from the ball's x position, then starts a
 * coroutine that waits and switches clips. The coroutine sets curState and animFlipped, which
 * GetKeeperOffset then reads. Every clip switch resets the outgoing clip before playing the new
 * one.
 */
using System.Collections;
using UnityEngine;

public class KeeperManager : MonoBehaviour
{
	private enum _KEEPER_ANIM_STATE
	{
		IDLE,
		KEEP_NORMAL,
		KEEP_JUMP,
		SIT_DOWN
	}

	public AnimationManager KeeperIdle;

	public AnimationManager KeeperSit;

	public AnimationManager KeeperKeepNormal;

	public AnimationManager KeeperKeepJump;

	private AnimationManager currentKeeperAnim;

	private _KEEPER_ANIM_STATE curState;

	private bool animFlipped;

	private void Start()
	{
		KeeperIdle.Init(TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial);
		KeeperSit.Init(TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial);
		KeeperKeepNormal.Init(TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial);
		KeeperKeepJump.Init(TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial);
		curState = _KEEPER_ANIM_STATE.IDLE;
		animFlipped = false;
		currentKeeperAnim = KeeperIdle;
		currentKeeperAnim.PlayAnim();
	}

	internal void SetKeepBall(Vector3 pos, float reachTime)
	{
		bool isFlip = false;
		_KEEPER_ANIM_STATE keepType;
		float timeToKeep;
		// Normal keep for x strictly between -40 and 120, jumping keep otherwise; both mirror when
		// x < 64. For example, 100 gives normal unmirrored, 20 normal mirrored, 150 jump
		// unmirrored and -60 jump mirrored.
		if (pos.x < 120f && pos.x > -40f)
		{
			keepType = _KEEPER_ANIM_STATE.KEEP_NORMAL;
			// Starts early so the catching frame lands when the ball arrives, e.g. reachTime 0.5
			// and frame 3 at 0.2 gives a 0.3 delay.
			timeToKeep = reachTime - KeeperKeepNormal.GetTimeTillFrame(3);
			if (pos.x < 64f)
			{
				isFlip = true;
			}
		}
		else
		{
			keepType = _KEEPER_ANIM_STATE.KEEP_JUMP;
			// The jumping keep times its frame 4 to the ball's arrival, where the normal keep uses
			// frame 3.
			timeToKeep = reachTime - KeeperKeepJump.GetTimeTillFrame(4);
			if (pos.x < 64f)
			{
				isFlip = true;
			}
		}
		StartCoroutine(TriggerKeeperKeep(timeToKeep, keepType, isFlip));
	}

	/// <summary>
	/// The wait lets the chosen clip start late enough that its catching frame meets the ball.
	/// </summary>
	private IEnumerator TriggerKeeperKeep(float t, _KEEPER_ANIM_STATE keepState, bool isFlip)
	{
		yield return new WaitForSeconds(t);
		if (keepState == _KEEPER_ANIM_STATE.KEEP_NORMAL)
		{
			currentKeeperAnim.Reset();
			currentKeeperAnim = KeeperKeepNormal;
			currentKeeperAnim.PlayAnim();
		}
		else if (keepState == _KEEPER_ANIM_STATE.KEEP_JUMP)
		{
			currentKeeperAnim.Reset();
			currentKeeperAnim = KeeperKeepJump;
			currentKeeperAnim.PlayAnim();
		}
		animFlipped = isFlip;
		Vector3 tmpScale = currentKeeperAnim.transform.localScale;
		// Negates scale x only when its sign disagrees with isFlip, so the result does not depend
		// on the clip's earlier facing. A 1 becomes -1 when mirrored, and an existing -1 is left
		// as it is.
		if ((isFlip && tmpScale.x > 0f) || (!isFlip && tmpScale.x < 0f))
		{
			tmpScale.x *= -1f;
		}
		currentKeeperAnim.transform.localScale = tmpScale;
		curState = keepState;
	}

	/// <summary>
	/// The offset depends on the last keep type and its facing. IDLE and SIT_DOWN fall through all
	/// branches and return 0.
	/// </summary>
	internal float GetKeeperOffset()
	{
		float keeperExtraOffset = 0f;
		if (curState == _KEEPER_ANIM_STATE.KEEP_JUMP && animFlipped)
		{
			keeperExtraOffset = -40f;
		}
		else if (curState == _KEEPER_ANIM_STATE.KEEP_JUMP && !animFlipped)
		{
			keeperExtraOffset = 170f;
		}
		else if (curState == _KEEPER_ANIM_STATE.KEEP_NORMAL && animFlipped)
		{
			keeperExtraOffset = 40f;
		}
		else if (curState == _KEEPER_ANIM_STATE.KEEP_NORMAL && !animFlipped)
		{
			keeperExtraOffset = 110f;
		}
		return keeperExtraOffset;
	}

	internal void KeeperReady()
	{
		currentKeeperAnim.Reset();
		currentKeeperAnim = KeeperSit;
		currentKeeperAnim.PlayAnim();
		curState = _KEEPER_ANIM_STATE.SIT_DOWN;
	}

	/// <summary>
	/// Clears animFlipped so GetKeeperOffset stops reporting a mirrored keep. The clips' scales are
	/// left alone, since the next keep sets its sign explicitly.
	/// </summary>
	internal void Reset()
	{
		animFlipped = false;
		currentKeeperAnim.Reset();
		currentKeeperAnim = KeeperIdle;
		currentKeeperAnim.PlayAnim();
		curState = _KEEPER_ANIM_STATE.IDLE;
	}
}
