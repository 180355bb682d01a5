/*
 * Positions the camera on each call to process: a fixed room view while in the room, otherwise a
 * side-on view that follows the main character and leans with its lane offset. The audio listener
 * starts disabled, and Update turns it on only while sound is set to 1 and no level is loading.
 */
using UnityEngine;

public class MainCamera : MyGameObject
{
	AudioListener							myAudioListener;
	
	public override void Start ()
	{
		base.Start ();
		
		myAudioListener = ( AudioListener ) GetComponent ( "AudioListener" );
		myAudioListener.enabled = false;
			
	}
	
	void Update(){
		if ( myGame.myUser.mySound == 1 && myGame.myLoadingLevel == false ) {
			myAudioListener.enabled = true;
		} else {
			myAudioListener.enabled = false;
		}
	}
	
	public void process ()
	{
		
		if ( myGame.myMainChar == null ) {
			return;
		}
		
		if ( myGame.myGameState == Game.STATE_IN_ROOM ) {
			
			transform.position  = GlobalRes.ROOM_CAMERA_POS;
			transform.LookAt ( GlobalRes.ROOM_POS );
			
		} else {
			
			Vector3 targetPos = myGame.myMainChar.myCameraTargetPos;
			
			float backwardDistance = GlobalRes.CAMERA_BACKWARD_DIST;
			backwardDistance = myGame.myMainChar.myCameraBackwardDistance;
			
			// The camera sits along the character's right axis at backwardDistance and along its
			// forward axis at CAMERA_RIGHT_DIST, so the axis named right serves as the backward
			// direction here.
			Vector3 right   = new Vector3( myGame.myMainChar.transform.right.x, myGame.myMainChar.transform.right.y, myGame.myMainChar.transform.right.z );
			right.Normalize();
			Vector3 forward   = myGame.myMainChar.transform.forward;
			forward.Normalize();
			
			float addedRight = 0.0f;
			float addedTargetRight = 0.0f;
			
			// A positive lane offset moves the camera by an eighth of it and a negative one by a
			// sixteenth: offset 4 gives addedRight 0.5 and offset -4 gives -0.25, while the look
			// target shifts by the full offset in the opposite direction.
			if ( myGame.myMainChar.myCurrLineOffset > 0.0f ) {
				addedRight = myGame.myMainChar.myCurrLineOffset / 8.0f;
				addedTargetRight = - myGame.myMainChar.myCurrLineOffset;
			} else if ( myGame.myMainChar.myCurrLineOffset < 0.0f ) {
				addedRight = myGame.myMainChar.myCurrLineOffset / 16.0f;
				addedTargetRight = - myGame.myMainChar.myCurrLineOffset;
			}
			
			transform.position = new Vector3( 
					targetPos.x + right.x * ( backwardDistance ) + forward.x * ( GlobalRes.CAMERA_RIGHT_DIST + addedRight ),
					targetPos.y + GlobalRes.CAMERA_UPWARD_DIST,
					targetPos.z + right.z * ( backwardDistance ) + forward.z * ( GlobalRes.CAMERA_RIGHT_DIST + addedRight )
					);
			
			transform.LookAt ( new Vector3(
					targetPos.x - right.x * GlobalRes.CAMERA_LOOK_FORWARD_DIST + forward.x * ( GlobalRes.CAMERA_LOOK_RIGHT_DIST + addedTargetRight ),
					targetPos.y + GlobalRes.CAMERA_LOOK_UPWARD_DIST,
					targetPos.z - right.z * GlobalRes.CAMERA_LOOK_FORWARD_DIST + forward.z * ( GlobalRes.CAMERA_LOOK_RIGHT_DIST + addedTargetRight )
					)
					);
			
		}
		
	}
	
	
}
