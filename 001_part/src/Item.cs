/*
 * Item holds one placed world object together with its per-frame state: a delayed alpha fade, an
 * NPC walk toward the object's left, and a spin. startFade and startWalk only set fields that
 * process then advances each frame, while processRotate is driven separately by ItemManager. When
 * the fade completes, process sets myFadeEndFlag and does not clear it.
 */
using System;
using UnityEngine;

public class Item {
	public Game myGame;
	public GameObject myGameObject;
	public MyGameObject myComponent;
	public GameObject myHoldingObject;
	public int myCachedIndex;
	public Renderer myRenderer;
	public Color myColorStart;
	public Color myColorEnd;
	public bool myFadeFlag;
	public bool myFadeEndFlag;
	public float myFadeDuration;
	public int myID;
	public int myPara1;
	public int myRotation;
	public int myWorldPartIndex;
	public bool myCollided;
	public bool myWalkFlag;
	public float myWalkDistance;
	
	public Item()
	{
	}
	
	public void process(Game g)
	{
		// myFadeDuration starts at OBSTACLE_FADE_DELAY (-0.8), so the colour is untouched until
		// the timer reaches 0. After that, alpha goes from 1 to 0 over 1.5 s; for example, a timer
		// of 0.75 s gives alpha 0.5.
		if( myFadeFlag == true )
		{
			float oldFadeDuration = myFadeDuration;
			
			if( myFadeDuration > 0 )
			{
				myRenderer.material.color = Color.Lerp( myColorStart, myColorEnd, myFadeDuration / GlobalRes.OBSTACLE_FADE_DURATION );
			}
			
			myFadeDuration += Time.deltaTime;
			
			if( myFadeDuration >= GlobalRes.OBSTACLE_FADE_DURATION )
			{
				myFadeFlag = false;
				myFadeEndFlag = true;
			}
			
			// Switches to the transparent shader only on the frame the timer crosses zero, so the
			// fade becomes visible exactly when the lerp starts.
			if( oldFadeDuration < 0 && myFadeDuration >= 0 )
			{
				myRenderer.material.shader = g.myTransparent;
			}
		}
		
		if( myWalkFlag && myWalkDistance > 0 )
		{
			Vector3 dir = -myGameObject.transform.right;
			dir.Normalize();
			
			float dist = Time.deltaTime * GlobalRes.NPC_WALK_SPEED;
			myGameObject.transform.position = new Vector3( myGameObject.transform.position.x + dir.x * dist, myGameObject.transform.position.y + dir.y * dist, myGameObject.transform.position.z + dir.z * dist );
		
			myWalkDistance -= dist;
			
			// myWalkFlag stays true after the walk ends, so startWalk will not begin another walk
			// until stopWalk has run.
			if( myWalkDistance <= 0 )
			{
				Animation anim = getAnim();
				
				if( GlobalRes.m_rand.Next() % 2 == 0 )
				{
					anim.Play( ObstacleManager.NPC_ANIM_IDLE1 );
				}
				else
				{
					anim.Play( ObstacleManager.NPC_ANIM_IDLE2 );
				}
			}
		}
	}
	
	
	public void setAlpha( float alpha, Game g )
	{
		myRenderer = findRender();
		if( !myRenderer )
			return ;
		myRenderer.material.color = new Color( myRenderer.material.color.r, myRenderer.material.color.g, myRenderer.material.color.b, alpha );
		myRenderer.material.shader = g.myTransparent;
	}
	
	public void processRotate()
	{
		myGameObject.transform.RotateAround( new Vector3( 0, 1, 0 ), GlobalRes.ITEM_ROTATE_SPEED * Time.deltaTime );
	}
	

	/// <summary>
	/// Expects a renderer. The start and end colours keep the RGB seen at this call, with alpha 1
	/// and 0 respectively.
	/// </summary>
	public void startFade()
	{
		myRenderer = findRender();
		
		myFadeFlag = true;
		myFadeDuration = GlobalRes.OBSTACLE_FADE_DELAY;
		myColorStart = new Color( myRenderer.material.color.r, myRenderer.material.color.g, myRenderer.material.color.b, 1.0f );
		myColorEnd = new Color( myRenderer.material.color.r, myRenderer.material.color.g, myRenderer.material.color.b, 0.0f );
	}
	
	public void startWalk()
	{
		if( myWalkFlag == true )
			return ;
		
		
		// Picks a distance from 20 up to 29.9 units. A draw of 40 gives 20 + 10 * 40 / 100 = 24,
		// which takes about 8 s at NPC_WALK_SPEED 3.
		myWalkDistance = GlobalRes.NPC_WALK_DISTANCE_MIN + ( GlobalRes.NPC_WALK_DISTANCE_MAX - GlobalRes.NPC_WALK_DISTANCE_MIN ) * ( GlobalRes.m_rand.Next() % 100 ) / 100;
		myWalkFlag = true;
		
		Animation anim = getAnim();
		if( anim != null )
		{
			anim.CrossFade( ObstacleManager.NPC_ANIM_WALK );
		}
	}
	
	public void stopWalk()
	{
		if( myWalkFlag == false )
			return ;
		
		myWalkFlag = false;
		
		Animation anim = getAnim();
		if( anim != null )
		{
			anim.CrossFade( ObstacleManager.NPC_ANIM_IDLE1 );
		}
	}
	
	public Renderer findRender()
	{
		if (myGameObject.renderer)
		{
			return myGameObject.renderer;
		}
		
		return null;
	}
	
	public Animation getAnim()
	{
		return (Animation) myGameObject.GetComponent( "Animation" );
	}
	
	public void stopAnim()
	{
		Animation anim = getAnim();
		if( anim != null )
		{
			anim.Stop();
		}
	}
	
	public void setShader( Shader shader )
	{
		myRenderer = findRender();
		if( !myRenderer )
			return ;
		myRenderer.material.shader = shader;
	}
}
