/*
 * Draws a resizable nine-slice panel from nine textures at myX, myY with size myWidth by myHeight.
 * Corners keep their texture size, edges stretch along one axis, and the centre stretches both
 * ways. Position and size are layout units, scaled by GlobalRes.scaleByPhone at draw time.
 */
using UnityEngine;


public class UIBG9 {

	public int myWidth;
	public int myHeight;

	public int myX;
	public int myY;

	public Texture2D[] imageBG = new Texture2D[9];

	public UIBG9 (){
	}

	/// <summary>
	/// bg must hold at least nine textures, in the slot order shown above draw.
	/// </summary>
	public void init(Texture2D[] bg){
		for(int i=0;i<9;i++)
		{
			imageBG[i] = bg[i];
		}
	}

	public void setDimension(int w,int h){
		myWidth = w;
		myHeight = h;
	}

	public void setXY(int x,int y){
		myX = x;
		myY = y;
	}

	/*
	0 1 2
	3 4 5 
	6 7 8
	*/
	public void draw(){
		// Slot 6 is the top-left on screen and slots 0-2 form the bottom row. Middle widths come
		// from slots 6 and 8, and middle heights from slots 6 and 0: a width of 576 with 20-wide
		// corners gives a 536-wide middle.
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX,myY,imageBG[6].width,imageBG[6].height)),imageBG[6]); // 6
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + imageBG[6].width,myY,myWidth - imageBG[6].width - imageBG[8].width,imageBG[8].height)),imageBG[7]); // 7
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + myWidth - imageBG[8].width ,myY,imageBG[8].width,imageBG[8].height)),imageBG[8]); // 8
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX,myY+imageBG[6].height,imageBG[3].width,myHeight - imageBG[6].height - imageBG[0].height)),imageBG[3]); // 3
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + imageBG[6].width ,myY+imageBG[6].height,myWidth - imageBG[6].width - imageBG[8].width ,myHeight - imageBG[6].height - imageBG[0].height)),imageBG[4]); // 4
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + myWidth - imageBG[8].width ,myY+imageBG[6].height,imageBG[5].width,myHeight - imageBG[6].height - imageBG[0].height)),imageBG[5]); // 5
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX,myY+myHeight - imageBG[0].height ,imageBG[0].width,imageBG[0].height)),imageBG[0]); // 0
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + imageBG[6].width ,myY + myHeight - imageBG[0].height,myWidth - imageBG[6].width - imageBG[8].width,imageBG[1].height)),imageBG[1]); // 1
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(myX + myWidth - imageBG[8].width ,myY + myHeight - imageBG[0].height,imageBG[2].width,imageBG[2].height)),imageBG[2]); // 2
	}

}
