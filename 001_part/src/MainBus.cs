/*
 * Drives the bus the player chases: at start it is placed ahead of the player and given a cruise
 * speed derived from the day's length, then each frame it halts at set world parts and resumes
 * after a timer. processStop sets myMaxSpeed to zero and starts myBusStopDuration; processResume
 * counts that timer down and restores myBusMaxSpeed.
 */
using UnityEngine;

public class MainBus : Vehicle
{
	public float							myBusMaxSpeed;
	public float							myBusStopDuration;
	public AudioSource						myAudioSource;
	
	public override void startGame ()
	{
		base.startGame ();
		
		myID = VehicleManager.TYPE_BUS;
		
		myCurrLineOffset = GlobalRes.MAIN_BUS_LINE_OFFSET;
		
		// The head start grows by MAIN_BUS_AHEAD_DAY_CONSTANT per day after the first and is
		// clamped to MAIN_BUS_AHEAD_DISTANCE_MAX; on day 1 it is exactly MAIN_BUS_AHEAD_DISTANCE.
		float dis = GlobalRes.MAIN_BUS_AHEAD_DISTANCE + ( myGame.myDay - 1 ) * GlobalRes.MAIN_BUS_AHEAD_DAY_CONSTANT;
		if ( dis > GlobalRes.MAIN_BUS_AHEAD_DISTANCE_MAX ) {
			dis = GlobalRes.MAIN_BUS_AHEAD_DISTANCE_MAX;
		}
		moveDistance ( dis );
		
		calcBusSpeed ();
		myMaxSpeed = myBusMaxSpeed;
		
		myAudioSource = ( AudioSource ) GetComponent( "AudioSource" );
		myAudioSource.enabled = true;
	}
	
	/// <summary>
	/// Estimates how long a sprinting player needs for the day's route, subtracts the time spent at
	/// stops, and sets the speed so the bus covers the route minus its head start in that time; it
	/// then adds 0.2 per day after the first, so day 3 adds 0.4.
	/// </summary>
	void calcBusSpeed ()
	{
		float dis = myGame.myOneDayWorldPartCount * GlobalRes.WORLD_PART_DISTANCE;
		float playerOnlyTime = dis / myGame.myMoveSpeed;
		float sprintTotalDuration = playerOnlyTime * GlobalRes.STAMINA_INC_SPEED + GlobalRes.INIT_STAMINA;
		float sprintDefaultTotal = -sprintTotalDuration / GlobalRes.STAMINA_DEC_SPEED;
		float sprintDis = sprintDefaultTotal * myGame.myMoveSpeed * GlobalRes.SPRINT_SPEED_MODIFIER * GlobalRes.MAIN_BUS_SPRINT_MODIFIER;
		float sprintTime = sprintDefaultTotal + ( dis - sprintDis ) / myGame.myMoveSpeed;
		float busStopTime = GlobalRes.MAIN_BUS_MIDDLE_STOP_COUNT * GlobalRes.MAIN_BUS_MIDDLE_STOP_DURATION + GlobalRes.MAIN_BUS_FINAL_STOP_DURATION;
		float busMoveMaxTime = sprintTime - busStopTime;
		myBusMaxSpeed = ( dis - GlobalRes.MAIN_BUS_AHEAD_DISTANCE ) / busMoveMaxTime;
		myBusMaxSpeed += 0.2f * ( myGame.myDay - 1 );
	}
	
	public override void process ()
	{
		if ( myGame.myGameState == Game.STATE_DAY_CLEAR ) {
			stopAnim();
			return;
		}
		
		base.process ();
		processStop ();
		processResume ();
	}
	
	void processStop ()
	{
		if ( myCurrWorldPart == null ) {
			return;
		}
		
		if ( myCurrWorldPartPercentage < GlobalRes.MAIN_BUS_STOP_PERCENTAGE ) {
			return;
		}
		
		if ( myStopFlag == true ) {
			return;
		}
		
		for ( int i = 0; i < GlobalRes.MAIN_BUS_MIDDLE_STOP_COUNT + 1; ++ i ) {
			// Scales each stored stop index from the reference day length to today's: index 10
			// with 30 parts today and 20 in the reference gives 10 * 30 / 20 = 15, multiplying
			// first so the integer division truncates only once.
			int stopWorldPartIndex = GlobalRes.MAIN_BUS_STOP_WORLD_PART_INDEX [i] * myGame.myOneDayWorldPartCount / GlobalRes.LEVEL_ONE_DAY_WORLD_PART_COUNT;
			if ( myCurrWorldPart.myWorldPartIndex == stopWorldPartIndex ) {
				if ( i == GlobalRes.MAIN_BUS_MIDDLE_STOP_COUNT ) {
					myBusStopDuration = GlobalRes.MAIN_BUS_FINAL_STOP_DURATION;
				} else {
					myBusStopDuration = GlobalRes.MAIN_BUS_MIDDLE_STOP_DURATION;
				}
				
				myMaxSpeed = 0.0f;
				myStopFlag = true;
				
				stopAnim();
				
				break;
			}
		}
	}
	
	void processResume ()
	{
		// Counts down the stop, then restores the cruise speed and the move animation once the
		// timer reaches zero.
		if ( myBusStopDuration > 0.0f ) {
			myBusStopDuration -= Time.deltaTime;
			if ( myBusStopDuration <= 0.0f ) {
				myMaxSpeed = myBusMaxSpeed;
				myBusStopDuration = 0.0f;
				
				Animation anim = getAnim();
				if ( anim != null ) {
					anim.Play( ANIM_MOVE );
				}
			}
		}
	}
	
	public void stopAnim(){
		Animation anim = getAnim();
		if ( anim != null ) {
			anim.Stop ();
		}
	}
}
