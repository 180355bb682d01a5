using System;
using UnityEngine;

/// <summary>
/// Scene 1's script: builds the level on the lasting Game, opens the title menu, and runs the
/// game's input and frame every frame.
/// </summary>
public class s_level : MonoBehaviour
{
    private Game myGame;

    private void Start()
    {
        myGame = (Game)GameObject.Find("Game").GetComponent("Game");
        myGame.initLevel();
        myGame.myLoadingLevel = false;
        myGame.setGameState(Game.STATE_IN_ROOM);
        myGame.setMenuState(Game.MENU_STATE_ROOM_START_MENU);
    }

    private void Update()
    {
        myGame.detect();
        myGame.process();
    }
}
