/*
 * Sets the "Take 001" clip of this object's Animation, if any, to loop.
 */
using UnityEngine;

public class LoopAnim : MonoBehaviour {

	void Start () {
		
		Animation anim = (Animation) GetComponent( "Animation" );
		
		if(anim != null){
			anim["Take 001"].wrapMode = WrapMode.Loop;
		}
		
	}
	
	
	
}
