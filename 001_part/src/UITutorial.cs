/*
 * Shows a nine-page tutorial overlay over a blue panel using immediate-mode GUI. myStage holds the
 * current page, from 1 to 9. The next and back buttons change the page, and close, or next on the
 * last page, disables the component. Callers use reset to rewind it before enabling it again. Each
 * page draws localized text in a box that some pages adjust, plus an image placed by
 * TUTORIAL_IMAGE_RECT when one exists.
 */
using UnityEngine;

public class UITutorial : MyGameObject
{
	public static int MAX_STAGE = 9;
	/// <summary>
	/// One image rectangle per page, indexed by page minus 1.
	/// </summary>
	public static Rect[] TUTORIAL_IMAGE_RECT = new Rect[]{
		new Rect(190f, 268f, 276f, 142f),//1
		new Rect(248f, 290f, 164f, 136f),//2
		new Rect(90f, 270f, 111f, 336f), //3
		new Rect(94f, 273f, 472f, 115f), //4
		new Rect(187f, 271f, 306f, 158f),//5
		new Rect(100f, 274f, 450f, 172f),//6
		new Rect(195f, 270f, 60f, 64f), //7
		new Rect(260f, 260f, 125f, 122f),//8
		new Rect(255f, 263f, 300f, 450f),//9						
	};
	
	public UIBG9 myBackground;
	
	/// <summary>
	/// Current page, counted from 1; text and images are indexed with myStage - 1.
	/// </summary>
	private int myStage = 1;
	
	
	private void Awake()
	{
		useGUILayout = false;
	}
	
	override public void Start()
	{
		base.Start();
		
		// Game.initLevel hides it before it starts, so this runs when the title menu or the pause
		// menu first turns it on; close or next on the last page turns it off.
		
		myBackground = new UIBG9();
		myBackground.init(myGame.myUIInterface.imageBlue);
		// The panel at 32,210, sized 576 by 530, sits behind every page.
		myBackground.setXY(32, 210);
		myBackground.setDimension(576, 530); 
	}
	
	public void reset()
	{
		myStage = 1;

	}
	
	private void OnGUI()
	{
		myBackground.draw();
		
		// Close works on any page; the rest of this frame's controls are still drawn after it.
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect (520, 210, 80, 80)), 
                      string.Empty,
                      myGame.myUIInterface.BtnClose))
		{
			enabled = false;	
		}
		
		
		// The first page shows only a centred next button; later pages move next to the right and
		// add back.
		if(myStage == 1)
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect (275, 620, 90, 80)), 
                          string.Empty,
                          myGame.myUIInterface.btnNext))
			{
				myStage++;	
			}
		}
		else
		{
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect (460, 620, 90, 80)), 
                          string.Empty,
                          myGame.myUIInterface.btnNext))
			{
				// Next on page 9 closes the overlay instead of advancing.
				if(myStage >= 9)
				{
					enabled = false;
				}
				else
				{
					myStage++;	
				}
			}
			
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(106, 620, 90, 80)), 
                           string.Empty,
                           myGame.myUIInterface.btnBack))
			{
				if(myStage > 1)
				{
					myStage--;	
				}
			}
		}
		
		// Default text box; some pages override it, for example page 3 (index 2) uses a box 360
		// wide at x 200.
		int var_x = 80;
		int var_y = 270;
		int var_width = 480;
		int var_height = 460;
		
		if((myStage- 1) == 2)
		{
			var_x = 200;
			var_width = 360;
			var_y = 180;
			var_height = 500;
		}
		else if((myStage- 1) == 4)
		{
			var_y = 300;	
		}
		else if((myStage- 1) == 5)
		{
			var_y = 300;	
		}
		else if((myStage- 1) == 6)
		{
			var_y = 240;	
		}
		else if((myStage- 1) == 8)
		{
			var_x = 80;
			var_width = 260;
			var_y = 210;
			var_height = 500;
		}
		
		if(LocalizationManager.getLang() == "ja")
		{
			GUI.Label(
				GlobalRes.scaleByPhone(new Rect(var_x, var_y, var_width, var_height)), 
					LocalizationManager.getTutorial(myStage-1), 
					myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
		}
		else
		{
			GUI.Label(
				GlobalRes.scaleByPhone(new Rect(var_x, var_y, var_width, var_height)), 
					LocalizationManager.getTutorial(myStage-1), 
					myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
		}
		
		// Pages with no image in imageTutorial show only text.
		if (myGame.myUIInterface.imageTutorial[myStage-1] != null)
		{
			GUI.DrawTexture(
				GlobalRes.scaleByPhone(TUTORIAL_IMAGE_RECT[myStage-1]), 
					myGame.myUIInterface.imageTutorial[myStage-1]);
		}
		
		// Page 7 also draws the small coin icon in its image rectangle and the notes icon at
		// 400,270.
		if((myStage- 1) == 6)
		{
			GUI.DrawTexture(
				GlobalRes.scaleByPhone(TUTORIAL_IMAGE_RECT[myStage-1]),
					myGame.myUIInterface.imageCoinsSmall);
			GUI.DrawTexture(
				GlobalRes.scaleByPhone(new Rect(400, 270, 60, 64)), 
					myGame.myUIInterface.imageNotesSmall);
		}
	}
}
