/*
 * Simulates a cricket ball on a flat field view. Its ground-plane position is this object's and
 * its height is the child Ball's, and FixedUpdate drives both through a small state machine. A
 * delivery needs SetBowlerParameters, SetPitchPoint and SetBowlingParameter in that order, then
 * StartBowlerBowl, which predicts where the ball crosses the keeper line before the live update
 * runs. A shot goes through SetBallHitParameter, which precomputes its bounce points into
 * SimulatedFieldPositions, and a throw goes through SetBallReturnToKeeper. Both are then advanced
 * by the same after-hit update, which bounces the ball, pans and zooms the field ground, and
 * reports boundaries, run outs or runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallDynamics : MonoBehaviour {

    /// <summary>
    /// Fast deliveries start at this speed in units per second; SetBowlingParameter adds up to
    /// BOWL_SPEED_RANGE on top, and spinners start 100 lower.
    /// </summary>
    public const float MIN_BOWL_SPEED = 250f;
	public const float BOWL_SPEED_RANGE = 200f;
	public const float MAX_BOWL_MOVEMENT_SWING = 400f;
	public const float MAX_BOWL_MOVEMENT_SPIN = 10f;
	/// <summary>
	/// Gravity after a hit or throw; during a delivery SetBowlingParameter derives its own gravity
	/// so the ball lands on the pitch point.
	/// </summary>
	public const float GRAVITY_FIELD = 28f;
	/// <summary>
	/// Base throw speed in units per fixed step, raised or lowered by throw distance in
	/// SetBallReturnToKeeper.
	/// </summary>
	public const float AVG_THROW_SPEED = 10f;

	/// <summary>
	/// Ground-plane region the ball can cross without the field being panned; once the ball leaves
	/// it, UpdateBallAfterHit shifts and shrinks FieldGround.
	/// </summary>
	public Rect BallScreenRect;
	public Vector2 GroundRectMin;
	public Vector2 GroundRectMax;
	public float GroundEndScale;

	public GameObject Ball;
	public GameObject Shadow;

	public PitchPoint pitchPoint;
	public GameObject CollissionEffect;

	/// <summary>
	/// Index 0 is used for a bowler from the left, 1 otherwise; the z component is the release
	/// height, not a ground coordinate.
	/// </summary>
	public Vector3[] BowlingPosFast;
	public Vector3[] BowlingPosOffSpin;

	public BALL_STATE BallState;

	private float whiteBallHeight;
	/// <summary>
	/// During a delivery x and y are per-step ground speeds and z the per-second launch speed;
	/// after a hit or throw all three are moved once per step.
	/// </summary>
	private Vector3 curBallSpeed;
	/// <summary>
	/// Ground position before swing is added, so swing acts as an offset on a straight path rather
	/// than accumulating.
	/// </summary>
	private Vector3 curBallLinearPos;
	private float curBallSwingAmount;
	private float curBallSpinAmount;
	/// <summary>
	/// Swing deceleration chosen so the swing offset returns to zero at the pitch point.
	/// </summary>
	private float curBallMoveFactor;
	private float curBallAccr;
	private float curBallGravity;

	private float ballTraverseTime;
	private float balldropTime;
	/// <summary>
	/// Multiplier on ground movement after a hit or throw, cut by 5% per bounce; at or below 0.001
	/// the ball stops moving.
	/// </summary>
	private float ballSpeedFactor;

	private bool isPitchPointReached;

	private float groundScaleSpeed;

	private float throwSpeedField;
	/// <summary>
	/// Distance to the throw target at the previous step; the throw ends when it grows instead of
	/// shrinking.
	/// </summary>
	private float targetDist;

	/// <summary>
	/// Set on the first bounce after a hit; decides between four and six at the boundary.
	/// </summary>
	private bool isBallDroppedOnce;
	private bool isBoundaryChecked;

	/// <summary>
	/// Stops BallKeeped from reporting a dot ball once the delivery has bowled the striker.
	/// </summary>
	private bool isBowled;

	public GameObject pf_trail;

	public bool BallDroppedOnce
	{
		get{ return this.isBallDroppedOnce;}
	}

	public enum BALL_STATE
	{
		INVISIBLE,
		BOWLER_BALL,
		BALL_HIT_BATSMAN,
		BALL_RETURN_KEEPER,
		BALL_RETURN_DIRECT_HIT
	}

	public struct _BallPositionData
	{
		public Vector3 Position;
		/// <summary>
		/// Seconds after the hit, in whole fixed steps, at which the ball lands at Position.
		/// </summary>
		public float ETA;

        public _BallPositionData(Vector3 pos, float t)
        {
			this.Position = pos;
			ETA = t;
		}
	}
	private List<_BallPositionData> sFieldPosition;

    /// <summary>
    /// Landing points of a hit in bounce order; SimulateBallPathAfterHit appends to the list and
    /// only ResetBall clears it.
    /// </summary>
    public List<_BallPositionData> SimulatedFieldPositions
    {
        get
        {
			return sFieldPosition;
        }
    }

	// Use this for initialization
	void Awake () 
	{
		sFieldPosition = new List<_BallPositionData> ();
		curBallSpeed = Vector3.zero;
		curBallSwingAmount = 0f;
		curBallSpinAmount = 0f;
		curBallAccr = 0f;

		ballTraverseTime = 0f;
		balldropTime = 0f;
		// Zero keeps UpdateBallAfterHit idle until a hit or throw sets it to 1.
		ballSpeedFactor = 0f;
		isPitchPointReached = false;

		isBallDroppedOnce = false;
		isBoundaryChecked = false;
		isBowled = false;
	}



	void Start()
	{
		groundScaleSpeed = 0.020f;
		BallState = BALL_STATE.INVISIBLE;
		Ball.SetActive (false);
		Shadow.SetActive (false);
	}

	void FixedUpdate()
	{
		// Every state advances only here, so pausing freezes the ball in place.
		if (GamePlayController.GetInstance ().GamePaused)
			return;

		switch (BallState) 
		{
		case BALL_STATE.INVISIBLE:
			break;
		case BALL_STATE.BOWLER_BALL:
			UpdateBowlingBall ();
			break;
		case BALL_STATE.BALL_HIT_BATSMAN:
			UpdateBallAfterHit ();
			break;
		// Throws share the after-hit movement; that method tells them apart to decide when a throw
		// arrives.
		case BALL_STATE.BALL_RETURN_KEEPER:
		case BALL_STATE.BALL_RETURN_DIRECT_HIT:
			UpdateBallAfterHit ();
			break;
		}
	}

	private void UpdateBallAfterHit()
	{
		if (ballSpeedFactor <= 0.001f)
			return;

		createTrailNode (curBallLinearPos, this.Ball.transform.localPosition);

		ballTraverseTime += Time.fixedDeltaTime;
		balldropTime += Time.fixedDeltaTime;
		Vector3 pos = curBallLinearPos;
		// Example: a hit of 20 at 90° gives vy -20 and acceleration 4, so after 0.02 s the step is
		// -19.92, and since y is subtracted the ball moves 19.92 up the field.
		float yPos = (curBallSpeed.y + (curBallAccr * ballTraverseTime))*ballSpeedFactor;
		float xPos = curBallSpeed.x * ballSpeedFactor;

		if (BallState == BALL_STATE.BALL_RETURN_DIRECT_HIT) 
		{
			// Measured before this step's move; once the distance exceeds the previous one, the
			// ball has passed its closest point to the wicket. The result is a run out if the
			// batsmen are still running, otherwise their runs.
			if (targetDist < Vector2.Distance (pos, new Vector2 (0.0f, GamePlayController.GetInstance ().StrikerWicketPos))) 
			{
				if (GamePlayController.GetInstance ().BattingUI.Rbtw.isRunning)
					GamePlayController.GetInstance ().HudElements.ShowBallResult (-1, GamePlayController._OUT_TYPE.RUNOUT, GamePlayController.GetInstance ().BattingUI.Rbtw.Runs,0f);
				else
					GamePlayController.GetInstance ().HudElements.ShowBallResult (GamePlayController.GetInstance ().BattingUI.Rbtw.Runs, GamePlayController._OUT_TYPE.NOT_OUT, 0,0f);
				
				GamePlayController.GetInstance ().BattingUI.Rbtw.StopRBTW ();
				BallState = BALL_STATE.INVISIBLE;
				Ball.SetActive (false);
				Shadow.SetActive (false);
				return;
			} 
			else 
			{
				targetDist = Vector2.Distance (pos, new Vector2 (0.0f, GamePlayController.GetInstance ().StrikerWicketPos));
			}
		} 
		else if (BallState == BALL_STATE.BALL_RETURN_KEEPER) 
		{
			if (targetDist < Vector2.Distance (pos, new Vector2 (GamePlayController.GetInstance ().Keeper.GetKeeperOffset(), GamePlayController.GetInstance ().WicketKeeperPos))) 
			{
				if (GamePlayController.GetInstance ().BattingUI.Rbtw.isRunning)
					GamePlayController.GetInstance ().HudElements.ShowBallResult (-1, GamePlayController._OUT_TYPE.RUNOUT, GamePlayController.GetInstance ().BattingUI.Rbtw.Runs,0f);
				else
					GamePlayController.GetInstance ().HudElements.ShowBallResult (GamePlayController.GetInstance ().BattingUI.Rbtw.Runs, GamePlayController._OUT_TYPE.NOT_OUT, 0,0f);

				GamePlayController.GetInstance ().BattingUI.Rbtw.StopRBTW ();
				BallState = BALL_STATE.INVISIBLE;
				Ball.SetActive (false);
				Shadow.SetActive (false);
				return;
			}
			else 
			{
				targetDist = Vector2.Distance (pos, new Vector2 (GamePlayController.GetInstance ().Keeper.GetKeeperOffset (), GamePlayController.GetInstance ().WicketKeeperPos));
			}
		}


		pos.x += xPos;
		pos.y -= yPos;

		Vector3 position = Ball.transform.localPosition;
		// Height moves by a per-step amount that falls by GRAVITY_FIELD for each second since the
		// last bounce.
		float zAcc = this.curBallSpeed.z - GRAVITY_FIELD * balldropTime;
		position.y += zAcc;

		// Bounce: the ball leaves the ground as fast as it landed, then keeps 70% of vertical
		// speed, 95% of ground speed and speed factor, and 45% of the acceleration.
		if (position.y <= 0f)
		{
			curBallSpeed.z = -zAcc;
			position.y = 0f;
			balldropTime = 0f;

			curBallSpeed.x = curBallSpeed.x * 0.95f;
			curBallSpeed.y = curBallSpeed.y * 0.95f;
			curBallSpeed.z = curBallSpeed.z * 0.7f;
			curBallAccr *= 0.45f;
			ballSpeedFactor *= 0.95f;

			isBallDroppedOnce = true;

		}

		Ball.transform.localPosition = position;

		curBallLinearPos = pos;
		transform.localPosition = pos;
		Set3DScale ();

		// While the ball is off BallScreenRect, the ground zooms out toward GroundEndScale and
		// slides opposite to the ball's step, scaled by its own scale, so the ball stays in view;
		// the slide then gets clamped to the ground bounds.
		if (curBallLinearPos.x < BallScreenRect.xMin ||
			curBallLinearPos.x > BallScreenRect.xMax ||
			curBallLinearPos.y < BallScreenRect.yMin ||
			curBallLinearPos.y > BallScreenRect.yMax) 
		{
			Vector3 g_pos = GamePlayController.GetInstance ().FieldGround.transform.localPosition;
			Vector3 g_scale = GamePlayController.GetInstance ().FieldGround.transform.localScale;

			if (g_scale.x > this.GroundEndScale) {
				g_scale.x -= this.groundScaleSpeed;
				g_scale.y -= this.groundScaleSpeed;
				if (g_scale.x < this.GroundEndScale) {
					g_scale.x = this.GroundEndScale;
					g_scale.y = this.GroundEndScale;
				}
				GamePlayController.GetInstance ().FieldGround.transform.localScale = g_scale;
			}

			if (g_pos.x >= GroundRectMin.x && g_pos.x <= GroundRectMax.x)
				g_pos.x -= xPos * g_scale.x;

			if (g_pos.y >= GroundRectMin.y && g_pos.y <= GroundRectMax.y)
				g_pos.y += yPos * g_scale.y;
			

			if (g_pos.x < GroundRectMin.x)
				g_pos.x = GroundRectMin.x;
			else if (g_pos.x > GroundRectMax.x)
				g_pos.x = GroundRectMax.x;

			if (g_pos.y < GroundRectMin.y)
				g_pos.y = GroundRectMin.y;
			else if (g_pos.y > GroundRectMax.y)
				g_pos.y = GroundRectMax.y;

			GamePlayController.GetInstance ().FieldGround.transform.localPosition = g_pos;
		}

		// Scored once per hit: four if the ball bounced first, otherwise six, which also passes
		// the first predicted landing point's distance from the batsman divided by 25.
		if(!isBoundaryChecked && GamePlayController.GetInstance().CheckPositionOutOfBoundary(this.transform.localPosition))
		{
			if (isBallDroppedOnce) 
			{
				GamePlayController.GetInstance ().HudElements.ShowBallResult (4, GamePlayController._OUT_TYPE.NOT_OUT, 0,0f);
				GamePlayController.GetInstance().ParticlaEmmitingSystem.StartEfect (false);
			} 
			else 
			{
				GamePlayController.GetInstance ().HudElements.ShowBallResult (6, GamePlayController._OUT_TYPE.NOT_OUT, 0, Vector3.Distance(this.SimulatedFieldPositions[0].Position , GamePlayController.GetInstance().Batsman.GetBatsmanPosition())/25.0f);
				GamePlayController.GetInstance().ParticlaEmmitingSystem.StartEfect (true);
			}
			GamePlayController.GetInstance ().BattingUI.Rbtw.StopRBTW ();
			isBoundaryChecked = true;
		}
	}

	/// <summary>
	/// Drops a trail marker at the ball's drawn point under FieldGround so it pans with the field,
	/// scaled for depth like Set3DScale, with its stay time multiplied by the current speed factor.
	/// </summary>
	private void createTrailNode(Vector3 ballPos,Vector3 actualBallPos)
    {
        GameObject trail = Instantiate(pf_trail);
        trail.transform.SetParent(GamePlayController.GetInstance().FieldGround.transform, false);
        trail.transform.localPosition = this.curBallLinearPos + actualBallPos;

        Vector3 sc = Vector3.one;
        sc.x = 1-ballPos.y/100.0f * GamePlayController.GetInstance().ScaleFactor100p;
        sc.y = 1 - ballPos.y / 100.0f * GamePlayController.GetInstance().ScaleFactor100p;
        trail.transform.localScale = sc;
        trail.GetComponent<TrailNode>().StayTime *= this.ballSpeedFactor;

    }

	/// <summary>
	/// Predicts a hit's landing points without moving the ball, mirroring the bounce damping of
	/// UpdateBallAfterHit with xCoeff in place of ballSpeedFactor.
	/// </summary>
	private void SimulateBallPathAfterHit()
    {
		float xCoeff = 1.00f;
		Vector3 pos = transform.localPosition;
		Vector3 bpos = Ball.transform.localPosition;
		Vector3 ballSpeed = this.curBallSpeed;
        float ballAccr = this.curBallAccr;

		float T = ballSpeed.z;
        // Flight time of an arc launched at speed T, 2T/G; T = 10 gives about 0.714 s.
        float _startTime = (T*2.0f) / GRAVITY_FIELD;

		float delta = 0.0f;
		while (true) 
		{
			bpos.y -= T + GRAVITY_FIELD  * delta;
			delta += Time.fixedDeltaTime;
			if (bpos.y < 0.0f) {
				break;
			}
		}

		float timeToReach = _startTime + delta - Time.fixedDeltaTime;

		// The loop above exits only once the height is below zero, so this always restores the
		// step subtracted before.
		if (bpos.y < 0.0f)
			timeToReach += Time.fixedDeltaTime;

		// Rounded down to whole steps: 0.7143 s with a 0.02 s step becomes 35 steps, 0.70 s.
		timeToReach = _startTime =  ((int)(timeToReach / Time.fixedDeltaTime)) * Time.fixedDeltaTime;

		// Each pass is one bounce-to-bounce arc. The loop ends when speeds die away, when xCoeff
		// reaches 0.01 (after 90 arcs at 0.95 each), or when a landing point is outside the
		// boundary.
		do 
		{
			float steps = _startTime/Time.fixedDeltaTime;
			// Closed form of summing the live step vy + accr·k·dt for k = 1..n: n·vy +
			// accr·dt·n(n+1)/2. With vy -20, accr 4, dt 0.02 and n 35: -700 + 50.4 = -649.6.
			float speedY = (ballSpeed.y * steps) + (0.5f * ballAccr * Time.fixedDeltaTime * (Mathf.Pow(steps,2) + steps));
			float speedY1 = speedY * xCoeff;
			float speedX = ballSpeed.x * steps * xCoeff;

			pos.x += speedX;
			pos.y -= speedY1;
            sFieldPosition.Add(new _BallPositionData(pos, timeToReach));
            ballSpeed.z = -(ballSpeed.z - (GRAVITY_FIELD * _startTime))*0.7f;
			ballSpeed.x = ballSpeed.x*0.95f;
			ballSpeed.y = ballSpeed.y*0.95f;
			ballAccr *= 0.45f;
			xCoeff *= 0.95f;

			if (ballSpeed.x < 0.01f && ballSpeed.y < 0.01f && ballSpeed.z < 0.01f)
				break;
			
			// Next arc time in whole steps, at least one step so the ETA always advances.
			_startTime = ((2.0f * ballSpeed.z) / GRAVITY_FIELD);
			_startTime = ((int)(_startTime / Time.fixedDeltaTime)) * Time.fixedDeltaTime;
			if (_startTime < Time.fixedDeltaTime)
				_startTime = Time.fixedDeltaTime;
			
			timeToReach += _startTime;
        }
        while (xCoeff > 0.01f && !GamePlayController.GetInstance().CheckPositionOutOfBoundary(pos));
    }

	/// <summary>
	/// Advances a delivery one step: before the pitch, a straight path plus swing and a falling
	/// arc; after it, a bounce that may hit the striker's wicket and ends at the keeper line.
	/// </summary>
	private void UpdateBowlingBall()
	{
		ballTraverseTime += Time.fixedDeltaTime;
		Vector3 pos = curBallLinearPos;
		float yPos = (curBallSpeed.y + (curBallAccr * ballTraverseTime));
		float xPos = curBallSpeed.x;
		pos.y -= yPos;
		pos.x += xPos;
		curBallLinearPos = pos;
		Vector3 pos1 = Vector3.zero;
		if (!isPitchPointReached) 
		{
            // Equals s·t(1 − t/T), where T is the time to the pitch point: zero at release and at
            // the pitch, largest (s·T/4) halfway.
            float swingReducer = this.curBallSwingAmount * ballTraverseTime - 0.5f * this.curBallMoveFactor * ballTraverseTime * ballTraverseTime;
			pos.x += swingReducer;
			float zPos = whiteBallHeight - ((this.curBallSpeed.z * ballTraverseTime) - 0.5f * curBallGravity * ballTraverseTime * ballTraverseTime);
			pos1.y = zPos;

			// True once the ball is within one step of the pitch point's y, since yPos is the
			// distance covered per step.
			if (pos.y <= (pitchPoint.transform.localPosition.y + yPos))
            {
                balldropTime = 0f;
                // Keeps 60% of the vertical speed and a fifth of the gravity, giving a flatter
                // bounce.
                curBallSpeed.z = (curBallSpeed.z - curBallGravity * ballTraverseTime) * 0.6f;
                curBallGravity *= 0.2f;
                isPitchPointReached = true;
                // Sideways speed after the pitch is the last step's move including swing, plus the
                // spin turn.
                curBallSpeed.x = pos.x - transform.localPosition.x;
                curBallSpeed.x += curBallSpinAmount;
                // Snaps to the pitch point and skips drawing this step so the bounce starts
                // exactly there.
                Ball.transform.localPosition = Vector3.zero;
                transform.localPosition = pitchPoint.transform.localPosition;
                return;
            } 
		}
		else 
		{
			balldropTime += Time.fixedDeltaTime;
			float zPos = this.curBallSpeed.z * balldropTime - 0.5f * curBallGravity * balldropTime * balldropTime;
			pos1.y = zPos;
			
			// Tested only on the last step before the wicket line, using the ground position
			// raised by the ball's height.
			if (pos.y > GamePlayController.GetInstance().StrikerWicketPos && pos.y <= GamePlayController.GetInstance().StrikerWicketPos + yPos) 
			{
				if (GamePlayController.GetInstance ().Wickets.WicketRect.Contains(new Vector2(pos1.x+pos.x,pos1.y+pos.y))) 
				{
					SoundHelper.GetInstance ().PlaySFX (SoundHelper.SOUND_FILE_ID.SFX_BOWLED);
					Commentry.GetInstance ().PlayCommentry (Commentry._COMMENTRY_ID.SOUND_OUT);
					this.isBowled = true;
					GamePlayController.GetInstance ().Wickets.StrikerWicketBreak ();
					GamePlayController.GetInstance ().HudElements.ShowBallResult (-1, GamePlayController._OUT_TYPE.BOWLED,0,0f);
				}
			} 
			else if (pos.y < GamePlayController.GetInstance().WicketKeeperPos) 
			{
				BallKeeped ();
			}
		}
		Ball.transform.localPosition = pos1;
		transform.localPosition = pos;
		Set3DScale ();
	}

	/// <summary>
	/// Runs the delivery ahead on copies of the state with the same stepping as UpdateBowlingBall,
	/// and gives the keeper the point and seconds at which the ball passes the keeper line.
	/// </summary>
	private void SimulateBowlingBall()
	{
		float ballTime = 0f;
		Vector3 pos = this.curBallLinearPos;
		Vector3 lastPitch= this.curBallLinearPos;
		Vector3 ballSpeed = this.curBallSpeed;
		float ballAccr = this.curBallAccr;
		float zAccr = this.curBallGravity;

		float dropTime = 0f;
		bool hasTouchedPitch = false;

		while (pos.y > GamePlayController.GetInstance().WicketKeeperPos)
		{
			ballTime += Time.fixedDeltaTime;
			Vector3 nextPos = pos;
			float yPos = (ballSpeed.y + (ballAccr * ballTime));
			float xPos = ballSpeed.x;

			nextPos.y -= yPos;
			nextPos.x += xPos;
			pos = nextPos;

			Vector3 ballHeight = Vector3.zero;

			if (!hasTouchedPitch) 
			{
                float swingReducer = this.curBallSwingAmount * ballTime - 0.5f * this.curBallMoveFactor * ballTime * ballTime;
				nextPos.x += swingReducer;
				float zPos = whiteBallHeight - ((ballSpeed.z * ballTime) - 0.5f * zAccr * ballTime * ballTime);
				ballHeight.y = zPos;

				if (nextPos.y <= (pitchPoint.transform.localPosition.y + yPos))
				{
					dropTime = 0f;
					ballSpeed.z = (ballSpeed.z - zAccr * ballTime) * 0.4f;
					zAccr *= 0.2f;
					hasTouchedPitch = true;
					ballSpeed.x = nextPos.x - lastPitch.x;
					ballSpeed.x += curBallSpinAmount;
					lastPitch = pitchPoint.transform.localPosition;

				} 
				else 
				{
					lastPitch = nextPos;
				}
			}
			else 
			{
				dropTime += Time.fixedDeltaTime;
				float zPos = ballSpeed.z * dropTime - 0.5f * zAccr * dropTime * dropTime;
				ballHeight.y = zPos;
				lastPitch = nextPos;
			}
		}

		GamePlayController.GetInstance ().Keeper.SetKeepBall (pos,ballTime);
	}

	/// <summary>
	/// Turns the profile fractions into per-step speeds aimed at the current pitch point; the
	/// indicator is set from the unscaled fractions first, since the lines below overwrite them.
	/// </summary>
	internal void SetBowlingParameter(float speed_factor,float movement_factor_swing,float movement_factor_spin,float flight_speed)
	{
		if(GamePlayController.GetInstance().Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
			pitchPoint.SetIndicator(this.curBallSwingAmount*movement_factor_swing,speed_factor*curBallSpeed.y, BowlerAttribute.BOWLER_TYPE.FAST);
		else
			pitchPoint.SetIndicator(this.curBallSpinAmount*movement_factor_spin,speed_factor*curBallSpeed.y, BowlerAttribute.BOWLER_TYPE.OFF_SPIN);

		curBallSpinAmount = this.curBallSpinAmount * movement_factor_spin * MAX_BOWL_MOVEMENT_SPIN;
		curBallSwingAmount = this.curBallSwingAmount * movement_factor_swing * MAX_BOWL_MOVEMENT_SWING;

		if (GamePlayController.GetInstance ().Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
			curBallSpeed.y = MIN_BOWL_SPEED + curBallSpeed.y * speed_factor * BOWL_SPEED_RANGE;
		else
			curBallSpeed.y = (MIN_BOWL_SPEED - 100) + curBallSpeed.y * speed_factor * BOWL_SPEED_RANGE;

		curBallAccr = curBallSpeed.y * 0.80f;

		float delta_Y =  this.transform.localPosition.y - pitchPoint.transform.localPosition.y;
		// Solves d = v·t + ½·a·t²: with v 330, a 264 and d 400, (565.8 − 330) / 264 ≈ 0.893 s.
		float _startTime = (Mathf.Sqrt(curBallSpeed.y * curBallSpeed.y + 2.00f * curBallAccr * delta_Y) - curBallSpeed.y) / curBallAccr;
		curBallSpeed.x = (pitchPoint.transform.localPosition.x - this.transform.localPosition.x) / _startTime;
		curBallSpeed.z = flight_speed;
		// Chosen so the height h − (vz·t − ½·g·t²) in UpdateBowlingBall is zero at the pitch time.
		curBallGravity = ((curBallSpeed.z * _startTime - this.whiteBallHeight) * 2.0f)/ (_startTime * _startTime);
		curBallMoveFactor = curBallSwingAmount / (_startTime * Time.fixedDeltaTime) * 2.00f;

		// Moved once per fixed step, so these become per-step amounts; swing, launch speed and
		// gravity stay per-second values used with elapsed seconds.
		curBallSpeed.y *= Time.fixedDeltaTime;
		curBallSpeed.x *= Time.fixedDeltaTime;
		curBallAccr *= Time.fixedDeltaTime;
		curBallMoveFactor *= Time.fixedDeltaTime;

		balldropTime = 0f;
		ballTraverseTime = 0f;
	}

	/// <summary>
	/// Sets the release point for the bowler's type and side, stores spin, swing and speed as
	/// fractions of 100, and leaves the position at zero for any other type.
	/// </summary>
	public void SetBowlerParameters(BowlerAttribute._BowlerProfile bowlerProfile,bool from_left)
	{
		Vector3 pos = Vector3.zero;

        switch (bowlerProfile.type)
        {
		case BowlerAttribute.BOWLER_TYPE.FAST:
                if (from_left)
                    pos = BowlingPosFast[0];
                else
                    pos = BowlingPosFast[1];
                break;
            case BowlerAttribute.BOWLER_TYPE.OFF_SPIN:
                if (from_left)
                    pos = BowlingPosOffSpin[0];
                else
                    pos = BowlingPosOffSpin[1];
                break;
        }

        whiteBallHeight = pos.z;
		pos.z = 0f;
		transform.localPosition = pos;

		Vector3 ball_height = Vector3.zero;
		ball_height.y = whiteBallHeight;
		Ball.transform.localPosition = ball_height;

		curBallSpinAmount = bowlerProfile.spin / 100.0f;
		curBallSwingAmount = bowlerProfile.swing / 100.0f;
		curBallSpeed.y = bowlerProfile.speed / 100.0f;
	}

	/// <summary>
	/// The indicator is shrunk with depth the same way as Set3DScale.
	/// </summary>
	public void SetPitchPoint(Vector3 pitch_pos)
	{
		pitchPoint.transform.localPosition = pitch_pos;
		pitchPoint.gameObject.SetActive (true);

		Vector3 sc = Vector3.one;
		sc.x = 1-pitch_pos.y/100.0f * GamePlayController.GetInstance().ScaleFactor100p;
		sc.y = 1 - pitch_pos.y / 100.0f * GamePlayController.GetInstance().ScaleFactor100p;

		pitchPoint.transform.localScale = sc;
	}

	internal void StartBowlerBowl()
	{
		BallState = BALL_STATE.BOWLER_BALL;
		curBallLinearPos = transform.localPosition;
		this.SimulateBowlingBall ();
		Ball.SetActive (true);
		Shadow.SetActive (true);
	}

	/// <summary>
	/// Direction is in degrees, 90 sending the ball up the field; elevation is the vertical speed
	/// and hit_speed the per-step ground speed.
	/// </summary>
	internal void SetBallHitParameter(float timing_factor, float elevation, float hit_speed, float direction)
	{
		BallState = BALL_STATE.BALL_HIT_BATSMAN;
		// Only the first active of gold, silver and iron strength applies, Super Shot multiplies
		// on top, and 30 caps it: 18·1.5·1.5 = 40.5 becomes 30.
		if(GamePlayController.GetInstance().HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.GOLD_STRENGTH))
			hit_speed *= 1.50f;
		else if(GamePlayController.GetInstance().HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SILVER_STRENGTH))
			hit_speed *= 1.20f;
		else if(GamePlayController.GetInstance().HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.IRON_STRENGTH))
			hit_speed *= 1.10f;
		
		if(GamePlayController.GetInstance().HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SUPER_SHOT))
			hit_speed *= 1.50f;

		if(hit_speed > 30f)
			hit_speed = 30f;

		curBallSpeed.x = hit_speed * Mathf.Cos (Mathf.Deg2Rad * direction);
		curBallSpeed.y = -hit_speed * Mathf.Sin (Mathf.Deg2Rad * direction);
		curBallSpeed.z = elevation; 

		// Along-pitch acceleration grows with how much of the shot points along the pitch and is
		// kept non-negative.
		curBallAccr = 4f * Mathf.Sin (Mathf.Deg2Rad * direction);
		if (curBallAccr < 0f)
			curBallAccr *= -1f;
		
		ballTraverseTime = 0f;
		balldropTime = 0f;

		curBallLinearPos = transform.localPosition;
		ballSpeedFactor = 1f;
		isBallDroppedOnce = false;
		isBoundaryChecked = false;

		CollissionEffect.transform.localPosition = transform.localPosition + this.Ball.transform.localPosition;
		CollissionEffect.gameObject.SetActive (true);
		pitchPoint.gameObject.SetActive (false);
		// Reads the speeds set above to fill SimulatedFieldPositions.
		SimulateBallPathAfterHit ();

	}

	internal void SetBallReturnToKeeper(Vector2 fromPos, float height, bool toWicket)
	{
		CollissionEffect.gameObject.SetActive (false);
		Vector2 target;
		float routeDist;

		if (toWicket) {
			BallState = BALL_STATE.BALL_RETURN_DIRECT_HIT;
			target = new Vector2 (0f, GamePlayController.GetInstance ().StrikerWicketPos);
			routeDist = Vector2.Distance(target,fromPos);
			// Throw speed per step grows with distance: 600 units to the wicket gives 16, about
			// 37.5 steps; 250 units to the keeper gives 7.
			throwSpeedField = AVG_THROW_SPEED + 6f*((routeDist-300)/300.0f);
		} else {
			BallState = BALL_STATE.BALL_RETURN_KEEPER;
			target = new Vector2 (GamePlayController.GetInstance ().Keeper.GetKeeperOffset (), GamePlayController.GetInstance ().WicketKeeperPos);
			routeDist = Vector2.Distance(target,fromPos);
			throwSpeedField = AVG_THROW_SPEED + 6f*((routeDist-500)/500.0f);
		}
		this.targetDist = routeDist;
		float total_time = (routeDist) / throwSpeedField;

		curBallSpeed.x = (target.x - fromPos.x) / total_time;
		// Negated because the update subtracts the y step.
		curBallSpeed.y = -((target.y - fromPos.y) / total_time);
		curBallSpeed.z = Random.Range (8.0f,15.0f);

		transform.localPosition = fromPos;
		// fromPos is reused to hold the ball's starting height.
		fromPos = Vector2.zero;
		fromPos.y = height;
		Ball.transform.localPosition = fromPos;

		curBallAccr = 4f * Mathf.Sin (Mathf.Atan2 (-curBallSpeed.y, curBallSpeed.x));

		if (curBallAccr < 0f)
			curBallAccr *= -1;

		ballTraverseTime = 0f;
		balldropTime = 0f;

		curBallLinearPos = transform.localPosition;
		ballSpeedFactor = 1f;
		Ball.SetActive(true);
		Shadow.SetActive(true);
	}

	/// <summary>
	/// Reached when a delivery passes the keeper line; reports a dot ball unless it bowled the
	/// striker.
	/// </summary>
	private void BallKeeped()
	{
		CollissionEffect.gameObject.SetActive (false);
		this.SetBallFielded();
		if(!this.isBowled)
			GamePlayController.GetInstance().HudElements.ShowBallResult (0, GamePlayController._OUT_TYPE.NOT_OUT, 0,0f);
	}

	internal float GetBallHeight()
	{
		return Ball.transform.localPosition.y;
	}

	internal void SetBallFielded()
	{
		CollissionEffect.gameObject.SetActive (false);
		BallState = BALL_STATE.INVISIBLE;
		Ball.SetActive (false);
		Shadow.SetActive (false);
	}

	/// <summary>
	/// Clears predicted landing points and per-ball flags; FieldGround's position and scale are
	/// left as they are.
	/// </summary>
	public void ResetBall()
	{
		sFieldPosition.Clear ();
		curBallSwingAmount = 0f;
		curBallSpinAmount = 0f;
		curBallAccr = 0f;

		ballTraverseTime = 0f;
		balldropTime = 0f;
		ballSpeedFactor = 0f;
		isPitchPointReached = false;
		isBowled = false;
		groundScaleSpeed = 0.020f;

		BallState = BALL_STATE.INVISIBLE;
		Ball.SetActive (false);
		Shadow.SetActive (false);
		CollissionEffect.SetActive (false);
	}


	/// <summary>
	/// Fakes depth: scale is 1 − y/100·ScaleFactor100p, so y 200 with a factor of 0.1 gives 0.8.
	/// </summary>
	private void Set3DScale()
    {
		Vector3 loc = transform.localPosition;
		Vector3 sc = Vector3.one;
		sc.x = 1-loc.y/100.0f * GamePlayController.GetInstance().ScaleFactor100p;
		sc.y = 1 - loc.y / 100.0f * GamePlayController.GetInstance().ScaleFactor100p;
        Shadow.transform.localScale = sc;
        Ball.transform.localScale = sc;
    }
}
