/*
 * A clickable nine-slice button: OnGUI draws its panel and an optional centred image, and returns
 * true on the frame a quick click completes inside its area. Drawing uses its own position, while
 * hit-testing also adds the parent offset from setParent, for use inside GUI groups.
 */
using UnityEngine;


public class UIButton9 {

	public Texture2D myImage;
	public UIBG9 myBG = new UIBG9();
	public int myWidth;
	public int myHeight;
	public int myX;
	public int myY;
	public int myParentX;
	public int myParentY;
	public bool mouseDown;
	public float mouseStartDownTime;
	public UIButton9 ()
	{
	}

	public void init(Texture2D[] bg,Texture2D image,int w,int h){
		myImage = image;
		myBG.init(bg);
		myBG.setDimension(w,h);
		myWidth = w;
		myHeight = h;
		mouseStartDownTime = 0;
		mouseDown = false;
	}

	public void setParent(int x,int y){
		myParentX = x;
		myParentY = y;
	}

	public void setXY(int x,int y){
		myBG.setXY(x,y);
		myX = x;
		myY = y;
	}

	/// <summary>
	/// Only the panel is resized; myWidth and myHeight keep their init values, which are used for
	/// image centring and the click area.
	/// </summary>
	public void setDimension(int w,int h){
		myBG.setDimension(w,h);
	}

	public bool OnGUI(){
		myBG.draw();
		if(myImage != null){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect((myWidth - myImage.width)/2 + myX,(myHeight - myImage.height)/2 + myY,myImage.width,myImage.height)),myImage);
		}
		Rect clickRegion = GlobalRes.scaleByPhone(new Rect(myX + myParentX,myY + myParentY,myWidth,myHeight));

		if(Input.GetMouseButtonDown(0)){
			// The mouse y is flipped with Screen.height because Input uses a bottom-left origin
			// while GUI rectangles use top-left.
			if(clickRegion.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))){
				mouseDown = true;
				mouseStartDownTime = Time.time;
			}
			return false;
		}
		else if(Input.GetMouseButtonUp(0)){
			if(mouseDown){
				// A press held longer than 0.2 s before release does not count as a click.
				if(Time.time - mouseStartDownTime > 0.2)
				{
					return false;
				}
				mouseDown = false;
				if(clickRegion.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))){
					return true;
				}
			}
		}
		return false;
	}

}
