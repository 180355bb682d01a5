using UnityEngine;

/// <summary>
/// Base of the game's scripts that reach the Game. The level hands myGame in when it builds an
/// object; a script nobody handed it to finds the lasting Game object itself.
/// </summary>
public class MyGameObject : MonoBehaviour
{
	public Game myGame;
	
	public virtual void Start()
	{
		if (myGame == null)
		{
			GameObject o = GameObject.Find("Game");
			if (o)
			{
				myGame = (Game)o.GetComponent("Game");
			}
		}
	}
}
