/*
 * Runs the running-between-the-wickets minigame: a tap on the run button starts a run or, mid-run,
 * turns both batsmen back. A coroutine then steps two HUD images along x, and two ground animation
 * figures along x and y, once per fixed timestep until one of them reaches an end. OnRunState
 * chooses the direction and which AnimationManager plays each figure. RunForRun and RunForLife do
 * the stepping and swap in the reach animations on arrival, and only a finished forward run adds
 * to runCount. StopRBTW freezes a run in place, and Reset restores the starting layout and hides
 * the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class RBTWControl : MonoBehaviour
{
	public Image Batsman;

	public Image Runner;

	public Image RunStatusButton;

	public Sprite TakeRun;

	public Sprite CancelRun;

	/// <summary>
	/// True while RunForRun is moving the batsmen forward; its loop ends once this is cleared.
	/// </summary>
	private bool isTakingRun;

	/// <summary>
	/// True while RunForLife is taking the batsmen back; OnRunState never leaves both flags set.
	/// </summary>
	private bool isGoingBack;

	/// <summary>
	/// Seconds one run takes; every per-step speed is a distance divided by this, times
	/// Time.fixedDeltaTime.
	/// </summary>
	private float runningTime;

	public float pitchLength;

	/// <summary>
	/// Signed HUD distance per step; positive moves the Batsman image towards larger x. With a
	/// pitchLength of 700 and a 0.02 s fixed step it is 700 / 0.7 * 0.02 = 20, so a run takes 35
	/// steps.
	/// </summary>
	private float speed;

	private int runCount;

	/// <summary>
	/// HUD start positions, read once in Awake; they are the two ends that stop a run and where
	/// Reset puts the images back.
	/// </summary>
	private Vector3 hudStrikerPos;

	private Vector3 hudRunnerPos;

	/// <summary>
	/// StrikerAnim and RunnerAnim point at whichever of the five AnimationManager fields shows each
	/// ground figure right now, and the loops move whatever they point at.
	/// </summary>
	private AnimationManager StrikerAnim;

	private AnimationManager RunnerAnim;

	public AnimationManager RBTW_RunFront;

	public AnimationManager RBTW_RunBack;

	public AnimationManager RBTW_ReachFront;

	public AnimationManager RBTW_ReachBack;

	public AnimationManager RunnerStand;

	public Vector3 groundStrikerPosStart;

	public Vector3 groundStrikerPosL;

	public Vector3 groundStrikerPosR;

	public Vector3 groundRunnerPosL;

	public Vector3 groundRunnerPosR;

	/// <summary>
	/// Ground distance per step in x and y, signed like speed so that all of them flip together in
	/// OnRunState.
	/// </summary>
	private Vector2 groundSpeedStriker;

	private Vector2 groundSpeedRunner;

	private float groundScaleSpeed;

	/// <summary>
	/// How far in y the figure that plays a reach animation is lowered when a run ends.
	/// </summary>
	public float ReachAnimOffset = 100f;

	public int Runs => runCount;

	public bool isRunning => isTakingRun || isGoingBack;

	private void Awake()
	{
		runningTime = 0.7f;
		speed = pitchLength / runningTime * Time.fixedDeltaTime;
		isTakingRun = false;
		isGoingBack = false;
		RunStatusButton.sprite = TakeRun;
		runCount = 0;
		hudStrikerPos = Batsman.transform.localPosition;
		hudRunnerPos = Runner.transform.localPosition;
		groundSpeedStriker = Vector2.zero;
		// The ground striker first runs from groundStrikerPosStart to groundRunnerPosL; later runs
		// start it at groundStrikerPosL with a speed rebuilt from that point.
		groundSpeedStriker.x = (groundRunnerPosL.x - groundStrikerPosStart.x) / runningTime * Time.fixedDeltaTime;
		groundSpeedStriker.y = (groundRunnerPosL.y - groundStrikerPosStart.y) / runningTime * Time.fixedDeltaTime;
		groundSpeedRunner = Vector2.zero;
		// The ground runner crosses from groundRunnerPosR to groundStrikerPosR.
		groundSpeedRunner.x = (groundStrikerPosR.x - groundRunnerPosR.x) / runningTime * Time.fixedDeltaTime;
		groundSpeedRunner.y = (groundStrikerPosR.y - groundRunnerPosR.y) / runningTime * Time.fixedDeltaTime;
		groundScaleSpeed = 0.14f / runningTime * Time.fixedDeltaTime;
		// Uses the batting team colour and material held in TeamData, which
		// RootGameController.ChangeState fills in before it starts the game scene load.
		RBTW_RunFront.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, null, null, null);
		RBTW_RunBack.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, null, null, null);
		RBTW_ReachFront.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, null, null, null);
		RBTW_ReachBack.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, null, null, null);
		RunnerStand.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, null, null, null);
		// The striker starts on the reach-front figure and the runner stands, so the first
		// OnRunState has animations to reset.
		StrikerAnim = RBTW_ReachFront;
		RunnerAnim = RunnerStand;
		RunnerAnim.PlayAnim(animLooping: false);
	}

	public void OnRunState()
	{
		GamePlayController.GetInstance().Batsman.DisableShotAnim();
		// Stops the current loop first, so RunForRun and RunForLife never both move the images.
		StopAllCoroutines();
		// A tap during a run turns back; a tap when idle starts a new run.
		if (isTakingRun)
		{
			RunStatusButton.sprite = TakeRun;
			// The button is hidden for the return, so a turn back can't itself be cancelled;
			// RunForLife shows it again on arrival.
			RunStatusButton.gameObject.SetActive(false);
			isTakingRun = false;
			isGoingBack = true;
			StrikerAnim.Reset();
			RunnerAnim.Reset();
			Vector3 strikerPos = StrikerAnim.transform.localPosition;
			Vector3 runnerPos = RunnerAnim.transform.localPosition;
			// The two figures trade AnimationManager objects but each keeps its place, so each now
			// plays the other running animation as it heads back.
			AnimationManager previousStriker = StrikerAnim;
			StrikerAnim = RunnerAnim;
			StrikerAnim.transform.localPosition = strikerPos;
			RunnerAnim = previousStriker;
			RunnerAnim.transform.localPosition = runnerPos;
			StrikerAnim.PlayAnim(animLooping: true);
			RunnerAnim.PlayAnim(animLooping: true);
			// Turning back on the very first run rebuilds the striker's speed from
			// groundStrikerPosL, the same value the forward arrival branches of RunForRun set.
			if (runCount == 0)
			{
				groundSpeedStriker = Vector2.zero;
				groundSpeedStriker.x = (groundRunnerPosL.x - groundStrikerPosL.x) / runningTime * Time.fixedDeltaTime;
				groundSpeedStriker.y = (groundRunnerPosL.y - groundStrikerPosL.y) / runningTime * Time.fixedDeltaTime;
			}
			StartCoroutine(RunForLife());
		}
		else
		{
			RunStatusButton.sprite = CancelRun;
			isTakingRun = true;
			isGoingBack = false;
			// Speeds are signed by direction: where their sign disagrees with the striker's end (a
			// striker right of centre heads back the other way), every speed flips together.
			if ((Batsman.transform.localPosition.x > 0f) != (speed < 0f))
			{
				speed *= -1f;
				groundSpeedStriker.x *= -1f;
				groundSpeedStriker.y *= -1f;
				groundSpeedRunner.x *= -1f;
				groundSpeedRunner.y *= -1f;
			}
			GamePlayController.GetInstance().Batsman.DisableShotAnim();
			RunnerAnim.Reset();
			StrikerAnim.Reset();
			// Even counts use RunBack for the striker and RunFront for the runner, and odd counts
			// swap them and start each figure at the other end. For example, runCount 0 puts the
			// striker at groundStrikerPosStart, 2 at groundStrikerPosL, and 1 at groundRunnerPosL.
			if (runCount % 2 == 0)
			{
				StrikerAnim = RBTW_RunBack;
				RunnerAnim = RBTW_RunFront;
				if (runCount == 0)
				{
					StrikerAnim.transform.localPosition = groundStrikerPosStart;
				}
				else
				{
					StrikerAnim.transform.localPosition = groundStrikerPosL;
				}
				RunnerAnim.transform.localPosition = groundRunnerPosR;
			}
			else
			{
				StrikerAnim.Reset();
				RunnerAnim.Reset();
				StrikerAnim = RBTW_RunFront;
				RunnerAnim = RBTW_RunBack;
				StrikerAnim.transform.localPosition = groundRunnerPosL;
				RunnerAnim.transform.localPosition = groundStrikerPosR;
			}
			StrikerAnim.PlayAnim(animLooping: true);
			RunnerAnim.PlayAnim(animLooping: true);
			StartCoroutine(RunForRun());
		}
	}

	/// <summary>
	/// Each step moves the Batsman image by speed, the Runner image by minus speed, and the figures
	/// by the ground speeds. The positions are written back only after the arrival checks, so any
	/// clamped value is what gets shown.
	/// </summary>
	private IEnumerator RunForRun()
	{
		while (isTakingRun)
		{
			Vector3 movePos = Batsman.transform.localPosition;
			movePos.x += speed;
			Vector3 runnerMovePos = Runner.transform.localPosition;
			runnerMovePos.x -= speed;
			Vector3 currStrikerPos = StrikerAnim.transform.localPosition;
			currStrikerPos.x += groundSpeedStriker.x;
			currStrikerPos.y += groundSpeedStriker.y;
			Vector3 currRunnerPos = RunnerAnim.transform.localPosition;
			currRunnerPos.x += groundSpeedRunner.x;
			currRunnerPos.y += groundSpeedRunner.y;
			// The step on which the Batsman image reaches or just passes x = 0 hides the button,
			// so the run can't be turned back past the middle. With speed 20, a step landing on x
			// = 5 falls in [0, 20) and hides it.
			if (movePos.x >= 0f && movePos.x < speed && speed > 0f)
			{
				RunStatusButton.gameObject.SetActive(false);
			}
			else if (movePos.x <= 0f && movePos.x > speed && speed < 0f)
			{
				RunStatusButton.gameObject.SetActive(false);
			}
			// On arrival the Batsman image is clamped to the far end for its direction, the loop
			// ends, the run is counted, the button returns, and both figures switch to reach
			// animations at fixed ground spots.
			if (movePos.x >= hudRunnerPos.x && speed > 0f)
			{
				movePos.x = hudRunnerPos.x;
				isTakingRun = false;
				RunStatusButton.gameObject.SetActive(true);
				RunStatusButton.sprite = TakeRun;
				runCount++;
				// Later runs start the ground striker at groundStrikerPosL, so its speed is
				// rebuilt from that point.
				groundSpeedStriker = Vector2.zero;
				groundSpeedStriker.x = (groundRunnerPosL.x - groundStrikerPosL.x) / runningTime * Time.fixedDeltaTime;
				groundSpeedStriker.y = (groundRunnerPosL.y - groundStrikerPosL.y) / runningTime * Time.fixedDeltaTime;
				StrikerAnim.Reset();
				RunnerAnim.Reset();
				StrikerAnim = RBTW_ReachBack;
				RunnerAnim = RBTW_ReachFront;
				currStrikerPos = groundRunnerPosL;
				currRunnerPos = groundStrikerPosR;
				currRunnerPos.y -= ReachAnimOffset;
				StrikerAnim.PlayAnim(animLooping: false);
				RunnerAnim.PlayAnim(animLooping: false);
			}
			else if (movePos.x <= hudStrikerPos.x && speed < 0f)
			{
				movePos.x = hudStrikerPos.x;
				isTakingRun = false;
				RunStatusButton.gameObject.SetActive(true);
				RunStatusButton.sprite = TakeRun;
				runCount++;
				StrikerAnim.Reset();
				RunnerAnim.Reset();
				StrikerAnim = RBTW_ReachFront;
				RunnerAnim = RBTW_ReachBack;
				currStrikerPos = groundStrikerPosL;
				currRunnerPos = groundRunnerPosR;
				currStrikerPos.y -= ReachAnimOffset;
				StrikerAnim.PlayAnim(animLooping: false);
				RunnerAnim.PlayAnim(animLooping: false);
			}
			// The Runner image is tested only if the Batsman image did not arrive, so a single
			// step never counts two runs.
			if (isTakingRun)
			{
				if (runnerMovePos.x <= hudStrikerPos.x && speed > 0f)
				{
					runnerMovePos.x = hudStrikerPos.x;
					isTakingRun = false;
					RunStatusButton.gameObject.SetActive(true);
					RunStatusButton.sprite = TakeRun;
					runCount++;
					groundSpeedStriker = Vector2.zero;
					groundSpeedStriker.x = (groundRunnerPosL.x - groundStrikerPosL.x) / runningTime * Time.fixedDeltaTime;
					groundSpeedStriker.y = (groundRunnerPosL.y - groundStrikerPosL.y) / runningTime * Time.fixedDeltaTime;
					StrikerAnim.Reset();
					RunnerAnim.Reset();
					StrikerAnim = RBTW_ReachBack;
					RunnerAnim = RBTW_ReachFront;
					currStrikerPos = groundRunnerPosL;
					currRunnerPos = groundStrikerPosR;
					currRunnerPos.y -= ReachAnimOffset;
					StrikerAnim.PlayAnim(animLooping: false);
					RunnerAnim.PlayAnim(animLooping: false);
				}
				else if (runnerMovePos.x >= hudRunnerPos.x && speed < 0f)
				{
					runnerMovePos.x = hudRunnerPos.x;
					isTakingRun = false;
					RunStatusButton.gameObject.SetActive(true);
					RunStatusButton.sprite = TakeRun;
					runCount++;
					StrikerAnim.Reset();
					RunnerAnim.Reset();
					StrikerAnim = RBTW_ReachFront;
					RunnerAnim = RBTW_ReachBack;
					currStrikerPos = groundStrikerPosL;
					currRunnerPos = groundRunnerPosR;
					currStrikerPos.y -= ReachAnimOffset;
					StrikerAnim.PlayAnim(animLooping: false);
					RunnerAnim.PlayAnim(animLooping: false);
				}
			}
			Batsman.transform.localPosition = movePos;
			Runner.transform.localPosition = runnerMovePos;
			StrikerAnim.transform.localPosition = currStrikerPos;
			RunnerAnim.transform.localPosition = currRunnerPos;
			// Waits one fixed timestep in scaled time, so 35 steps at 0.02 s match the 0.7 s
			// runningTime.
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		yield return null;
	}

	/// <summary>
	/// Mirrors RunForRun with every step negated, taking both images back to the ends they left;
	/// arrival restores the button and plays the reach animations but leaves runCount unchanged.
	/// </summary>
	private IEnumerator RunForLife()
	{
		while (isGoingBack)
		{
			Vector3 movePos = Batsman.transform.localPosition;
			movePos.x -= speed;
			Vector3 movePosRunner = Runner.transform.localPosition;
			movePosRunner.x += speed;
			Vector3 currStrikerPos = StrikerAnim.transform.localPosition;
			currStrikerPos.x -= groundSpeedStriker.x;
			currStrikerPos.y -= groundSpeedStriker.y;
			Vector3 currRunnerPos = RunnerAnim.transform.localPosition;
			currRunnerPos.x -= groundSpeedRunner.x;
			currRunnerPos.y -= groundSpeedRunner.y;
			if (movePos.x <= hudStrikerPos.x && speed > 0f)
			{
				movePos.x = hudStrikerPos.x;
				isGoingBack = false;
				RunStatusButton.gameObject.SetActive(true);
				RunStatusButton.sprite = TakeRun;
				StrikerAnim.Reset();
				RunnerAnim.Reset();
				StrikerAnim = RBTW_ReachFront;
				RunnerAnim = RBTW_ReachBack;
				currStrikerPos = groundStrikerPosL;
				currRunnerPos = groundRunnerPosR;
				currStrikerPos.y -= ReachAnimOffset;
				StrikerAnim.PlayAnim(animLooping: false);
				RunnerAnim.PlayAnim(animLooping: false);
			}
			else if (movePos.x >= hudRunnerPos.x && speed < 0f)
			{
				movePos.x = hudRunnerPos.x;
				isGoingBack = false;
				RunStatusButton.gameObject.SetActive(true);
				RunStatusButton.sprite = TakeRun;
				StrikerAnim.Reset();
				RunnerAnim.Reset();
				StrikerAnim = RBTW_ReachBack;
				RunnerAnim = RBTW_ReachFront;
				currStrikerPos = groundRunnerPosL;
				currRunnerPos = groundStrikerPosR;
				currRunnerPos.y -= ReachAnimOffset;
				StrikerAnim.PlayAnim(animLooping: false);
				RunnerAnim.PlayAnim(animLooping: false);
			}
			// As in RunForRun, the Runner image is tested only when the Batsman image has not
			// arrived.
			if (isGoingBack)
			{
				if (movePosRunner.x >= hudRunnerPos.x && speed > 0f)
				{
					movePosRunner.x = hudRunnerPos.x;
					isGoingBack = false;
					RunStatusButton.gameObject.SetActive(true);
					RunStatusButton.sprite = TakeRun;
					StrikerAnim.Reset();
					RunnerAnim.Reset();
					StrikerAnim = RBTW_ReachFront;
					RunnerAnim = RBTW_ReachBack;
					currStrikerPos = groundStrikerPosL;
					currRunnerPos = groundRunnerPosR;
					currStrikerPos.y -= ReachAnimOffset;
					StrikerAnim.PlayAnim(animLooping: false);
					RunnerAnim.PlayAnim(animLooping: false);
				}
				else if (movePosRunner.x <= hudStrikerPos.x && speed < 0f)
				{
					movePosRunner.x = hudStrikerPos.x;
					isGoingBack = false;
					RunStatusButton.gameObject.SetActive(true);
					RunStatusButton.sprite = TakeRun;
					StrikerAnim.Reset();
					RunnerAnim.Reset();
					StrikerAnim = RBTW_ReachBack;
					RunnerAnim = RBTW_ReachFront;
					currStrikerPos = groundRunnerPosL;
					currRunnerPos = groundStrikerPosR;
					currRunnerPos.y -= ReachAnimOffset;
					StrikerAnim.PlayAnim(animLooping: false);
					RunnerAnim.PlayAnim(animLooping: false);
				}
			}
			Batsman.transform.localPosition = movePos;
			Runner.transform.localPosition = movePosRunner;
			StrikerAnim.transform.localPosition = currStrikerPos;
			RunnerAnim.transform.localPosition = currRunnerPos;
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		yield return null;
	}

	/// <summary>
	/// Clearing the flags lets the running loop exit at its next check, and the animations pause
	/// rather than reset, so the figures stay where they stopped.
	/// </summary>
	internal void StopRBTW()
	{
		if (isTakingRun || isGoingBack)
		{
			isTakingRun = false;
			isGoingBack = false;
			StrikerAnim.PauseAnim();
			RunnerAnim.PauseAnim();
		}
		RunStatusButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the images to the positions read in Awake and rebuilds speed and the ground speeds
	/// as Awake does, undoing any sign flips made in OnRunState.
	/// </summary>
	internal void Reset()
	{
		runCount = 0;
		isTakingRun = false;
		isGoingBack = false;
		RunStatusButton.sprite = TakeRun;
		Batsman.transform.localPosition = hudStrikerPos;
		Runner.transform.localPosition = hudRunnerPos;
		speed = pitchLength / runningTime * Time.fixedDeltaTime;
		groundSpeedStriker = Vector2.zero;
		groundSpeedStriker.x = (groundRunnerPosL.x - groundStrikerPosStart.x) / runningTime * Time.fixedDeltaTime;
		groundSpeedStriker.y = (groundRunnerPosL.y - groundStrikerPosStart.y) / runningTime * Time.fixedDeltaTime;
		groundSpeedRunner = Vector2.zero;
		groundSpeedRunner.x = (groundStrikerPosR.x - groundRunnerPosR.x) / runningTime * Time.fixedDeltaTime;
		groundSpeedRunner.y = (groundStrikerPosR.y - groundRunnerPosR.y) / runningTime * Time.fixedDeltaTime;
		StrikerAnim.Reset();
		RunnerAnim.Reset();
		// Only RunnerAnim goes back to RunnerStand; StrikerAnim keeps its last AnimationManager
		// after being reset.
		RunnerAnim = RunnerStand;
		RunnerAnim.PlayAnim(animLooping: false);
		RunStatusButton.gameObject.SetActive(true);
		// Deactivating the GameObject also stops any coroutine Unity is running on this component.
		gameObject.SetActive(false);
	}
}
