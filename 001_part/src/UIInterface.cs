/*
 * Holds the GUI styles and textures set in the Unity inspector for the menu screens, along with
 * the font and digit-drawing helpers those screens call. The getColorFont family scales a shared
 * style's font size to the screen width before returning it. The drawNumber family draws integers
 * digit by digit from a strip of ten digit images. Screens reach each other through the UI
 * component fields here, as UIGameOver reaches myUIBank through myGame.myUIInterface.
 */
using UnityEngine;

public class UIInterface : MonoBehaviour {

	/// <summary>
	/// Thirteen styles per set, indexed by the FONT_* constants below.
	/// </summary>
	public GUIStyle[] FontColorSmall = new GUIStyle[13];
	public GUIStyle[] FontColorBig = new GUIStyle[13];
	public GUIStyle[] FontColorSuperBig = new GUIStyle[13];
    public GUIStyle[] FontColorJpSmall = new GUIStyle[13];
    public GUIStyle[] FontColorJpBig = new GUIStyle[13];
    public GUIStyle[] FontColorJpSuperBig = new GUIStyle[13];

    /// <summary>
    /// Decides whether UIGameOver's not-enough-notes dialog offers the bank.
    /// </summary>
    public bool ShowBank;

    public UIGameOver myUIGameOver;
    public UIDayClear myUIDayClear;
    public UIRoomStart myUIRoomStart;
    public UIAchievements myUIAchievements;
    public UIBank myUIBank;
    public UICostumes myUICostumes;
    public UIUpgrade myUIUpgrade;
    public UIMainGame myUIMainGame;
    public UITutorial myUITutorial;

	/// <summary>
	/// Indices into the style arrays; the values run from 0 to 12, matching the array length of 13.
	/// </summary>
	public static int FONT_YELLOW = 0;
	public static int FONT_YELLOW_LEFT = 1;
	public static int FONT_YELLOW_RIGHT = 2;
	public static int FONT_WHITE = 3;
	public static int FONT_PALE_YELLOW = 4;
	public static int FONT_DARK = 5;
	public static int FONT_DARK_LEFT = 6;
	public static int FONT_DARK_RIGHT = 7;

	public static int FONT_YELLOW_LEFT_SIZE2 = 8;
	public static int FONT_DARK_LEFT_SIZE2 = 9;

	public static int FONT_YELLOW_LEFT_SIZE3 = 10;
	public static int FONT_DARK_LEFT_SIZE3 = 11;

	public static int FONT_WHITE_SIZE2 = 12;

	public GUIStyle getColorFont(int index) {
		// Scales against a layout 640 units wide, giving 32 at 640 wide and 64 at 1280; Japanese
		// uses 24, so 48 at 1280. The size is written into the shared style, so every caller using
		// this index sees the latest size.
		int size = (int)(Screen.width / 640.0f * 32);
        if (LocalizationManager.getLang() == "ja")
        {
            size = (int)(Screen.width / 640.0f * 24);
        }
		FontColorBig[index].fontSize = size;
		return FontColorBig[index];
	}

	/// <summary>
	/// Same scaling with a base of 16, e.g. 8 on a screen 320 wide.
	/// </summary>
	public GUIStyle getColorFontSmall(int index) {
		int size = (int)(Screen.width / 640.0f * 16);
		FontColorSmall[index].fontSize = size;
		return FontColorSmall[index];
	}

    public GUIStyle getColorJpFont(int index)
    {
        // Uses base 32 whatever the current language is.
        int size = (int)(Screen.width / 640.0f * 32);
        FontColorJpBig[index].fontSize = size;
        return FontColorJpBig[index];
    }


    public GUIStyle BtnTest;

    public Texture2D[] imageTestBtnImage = new Texture2D[9];
    public Texture2D TextureTest;
    public static Texture imageNull;

    public Texture2D imageTestBtnLogo;
    /// <summary>
    /// Nine-entry texture arrays; UIGameOver passes imageTitle, imageBlue and imageContent to the
    /// init methods of UIBG9 and UIButton9.
    /// </summary>
    public Texture2D[] imageTitle = new Texture2D[9];
    public Texture2D[] imageBlue = new Texture2D[9];
    public Texture2D[] imageBlueA = new Texture2D[9];
    public Texture2D[] imageContent = new Texture2D[9];
    public Texture2D[] imageContentB1 = new Texture2D[9];
    


    public GUIStyle BtnHome;
	public Texture2D imageCoins;
    public Texture2D imageNotes;
	public Texture2D imageCoinsSmall;
    public Texture2D imageNotesSmall;
	public Texture2D imageTick;
	public GUIStyle btnReward;
	public Texture2D imageNumber;
	public GUIStyle BtnClose;
	public Texture2D imageAlphaBG;


	public Texture2D imageComboNumber;
	public Texture2D imageCombo;
	public Texture2D imageComboBonus;
	public Texture2D imageComboBonusNumber;
	public Texture2D[] imageComboName = new Texture2D[11];


	public GUIStyle btnSetting;
	public GUIStyle btnMoreApps; 
	public GUIStyle btnGameCenter;
	public GUIStyle btnSoundOnMainMenu;
	public GUIStyle btnSoundOffMainMenu;
	public GUIStyle btnTutorialMainMenu;
	public GUIStyle btnStart;
	public GUIStyle btnAchievement;
	public GUIStyle btnCostume;
    public GUIStyle btnBank;
    public GUIStyle btnUpgradeBooking;
    
	public GUIStyle btnStartIcon;
    public GUIStyle btnAchievementIcon;
    public GUIStyle btnCostumeIcon;
    public GUIStyle btnBankIcon;
    public GUIStyle btnUpgradeBookingIcon;

	public Texture2D imageMainMenuTitle;
	public Texture2D imageContentCircle;
    public Texture2D[] imageBankNotes = new Texture2D[3];
	
	//Costume
	public Texture2D imageBankCostume;
    public Texture2D[] imageCostume = new Texture2D[5];
	
	public GUIStyle BtnBuy;
	public GUIStyle BtnEquip;
	public Texture2D imageEquip;
	public Texture2D imageOwn;
	
	//Upgrade Bookings
	public Texture2D imageBlankBar;
	public Texture2D imageBlankBar0;
	public Texture2D imageBankUpgrade;
	public GUIStyle btnUpgrade;
	public GUIStyle btnLearn;
	public Texture2D imageMax;
	public Texture2D[] imageBar0 = new Texture2D[4];
	public Texture2D[] imageBar1 = new Texture2D[4];
	public Texture2D[] imageUpgrade = new Texture2D[4];
	public Texture2D[] imageCount = new Texture2D[3];

	public Texture2D imageBlankVBar;
	public Texture2D imageBlankVBar0;

	public Texture2D imageStaminaVBar0;
	public Texture2D imageStaminaVBar1;

	public Texture2D imageHPBarBG1;
	public Texture2D imageHPBarBG2;
	public Texture2D imageHPBarBG3;

	public Texture2D[] imageDirection = new Texture2D[4];

	public Texture2D imageStaminaBarBG2;
	public Texture2D imageStaminaBarBG5;
	public Texture2D imageStaminaBarBG8;

	public GUIStyle btnStamina;
	public GUIStyle btnPause;

	//MainGame UI
	public Texture2D imageTargetBar;
	public Texture2D imageTargetMe;
	public Texture2D imageTargetBus;
	public Texture2D imageTapUp;
	public Texture2D imageTapDown;
	public Texture2D imageDay;
	public Texture2D imageDayNumber;

	public Texture2D imageCoinGameplay;
	/// <summary>
	/// Draws a non-negative number left to right from imageCoinGameplay, a strip of ten 30-unit
	/// digit cells: digit n uses texture x = n * 0.1 with width 0.1. The divider falls from
	/// 1000000000 to 1, so at most ten digits are drawn and the 20-step bound is never reached.
	/// Leading zeros are skipped, but the divider == 1 case still draws a single 0. Example: 305
	/// draws 3, 0 and 5 at startX, startX + 28 and startX + 56.
	/// </summary>
	public void drawGamePlayNumber(int startX, int startY, int number) {
		int divider = 1000000000;
		Rect rect = new Rect(0,0,0,0);
		for (int i = 0; i < 20; ++i) {
			if (number >= divider || divider == 1) {
				int n = (int)(number / divider % 10);
				rect.Set(startX, startY, 30, 40);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), imageCoinGameplay, new Rect(n * 30 / 300.0f, 0, 0.1f, 1));
				startX += 28;
			}
			divider /= 10;
			if (divider < 1) {
				break;
			}
		}
	}
	
	//Dialog
	public GUIStyle btnResume;
	public GUIStyle btnTutorial;
	public GUIStyle btnSoundOn;
	public GUIStyle btnSoundOff;

	//Game Over
	public Texture2D imageFailed;
	public GUIStyle btnRetry;

	//Stage Clear
	public Texture2D imageSuccess;


	public GUIStyle btnNext;
	public GUIStyle btnBack;
	public Texture2D[] imageTutorial = new Texture2D[9];

	/// <summary>
	/// Works as drawGamePlayNumber does, but with imageNumber and a spacing of 26 units.
	/// </summary>
	public void drawNumber(int startX, int startY, int number) {
		int divider = 1000000000;
		Rect rect = new Rect(0,0,0,0);
		for (int i = 0; i < 20; ++i) {
			if (number >= divider || divider == 1) {
				int n = (int)(number / divider % 10);
				rect.Set(startX, startY, 30, 40);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), imageNumber, new Rect(n * 30 / 300.0f, 0, 0.1f, 1));
				startX += 26;
			}
			divider /= 10;
			if (divider < 1) {
				break;
			}
		}
	}

	/// <summary>
	/// Draws exactly as drawNumber does.
	/// </summary>
	public void drawNumber2(int startX, int startY, int number) {
		int divider = 1000000000;
		Rect rect = new Rect(0,0,0,0);
		for (int i = 0; i < 20; ++i) {
			if (number >= divider || divider == 1) {
				int n = (int)(number / divider % 10);
				rect.Set(startX, startY, 30, 40);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), imageNumber, new Rect(n * 30 / 300.0f, 0, 0.1f, 1));
				startX += 26;
			}
			divider /= 10;
			if (divider < 1) {
				break;
			}
		}
	}

	/// <summary>
	/// Draws from the ones digit leftward, so startX is where the last digit goes. Example: 305
	/// draws 5 at startX, 0 at startX - 26 and 3 at startX - 52; at divider 1000 the number is
	/// smaller, so the loop stops. Zero draws a single 0.
	/// </summary>
	public void drawNumberRightAlign(int startX, int startY, int number) {
		int divider = 1;
		Rect rect = new Rect(0,0,0,0);
		for (int i = 0; i < 20; ++i) {
			if (number >= divider || divider == 1) {
				int n = (int)(number / divider % 10);
				rect.Set(startX, startY, 30, 40);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(rect), imageNumber, new Rect(n * 30 / 300.0f, 0, 0.1f, 1));
				startX -= 26;
				divider *= 10;
			} else {
				break;
			}
		}
	}
}
