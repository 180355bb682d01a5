/*
 * Loops the main character's run animations on the intro model. It starts with the base run and,
 * each time the current clip's myNextAnimDuration elapses, cross-fades to a randomly chosen next
 * clip.
 */
using UnityEngine;

public class IntroChar : MonoBehaviour {
	Animation myAnim;
	float myAnimationDuration;
	
	// Use this for initialization
	void Start () {
		myAnim = (Animation)GetComponent ("Animation");
		// ANIM_RES is indexed by the constant minus one, so the ANIM_* values count from 1.
		myAnim.Play(MainChar.ANIM_RES[MainChar.ANIM_RUN - 1].myAnimName);
		myAnimationDuration = MainChar.ANIM_RES [MainChar.ANIM_RUN - 1].myNextAnimDuration;
	}

	void Update () {
		myAnimationDuration -= Time.deltaTime;
		
		if( myAnimationDuration <= 0 )
		{
			// Next() is non-negative, so rand lies in 0..99. Values 0–9, 10–19 and 20–29 pick
			// RUN2, RUN3 and RUN4 (10% each), and 30–99 return to the base run.
			int rand = GlobalRes.m_rand.Next() % 100;
			
			if( rand < 10 )
			{
				myAnim.CrossFade(MainChar.ANIM_RES[MainChar.ANIM_RUN2 - 1].myAnimName);
				myAnimationDuration = MainChar.ANIM_RES [MainChar.ANIM_RUN2 - 1].myNextAnimDuration;
			}
			else if( rand < 20 )
			{
				myAnim.CrossFade(MainChar.ANIM_RES[MainChar.ANIM_RUN3 - 1].myAnimName);
				myAnimationDuration = MainChar.ANIM_RES [MainChar.ANIM_RUN3 - 1].myNextAnimDuration;
			}
			else if( rand < 30 )
			{
				myAnim.CrossFade(MainChar.ANIM_RES[MainChar.ANIM_RUN4 - 1].myAnimName);
				myAnimationDuration = MainChar.ANIM_RES [MainChar.ANIM_RUN4 - 1].myNextAnimDuration;
			}
			else
			{
				myAnim.CrossFade(MainChar.ANIM_RES[MainChar.ANIM_RUN - 1].myAnimName);
				myAnimationDuration = MainChar.ANIM_RES [MainChar.ANIM_RUN - 1].myNextAnimDuration;
			}
		}
	}
}
