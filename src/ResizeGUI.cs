/*
 * Scales a GUITexture's pixel inset from a 480x320 design layout to the current screen. Start
 * records the authored inset and zeroes localScale. Update recomputes width, x and y
 * proportionally, and derives height from width.
 */
using UnityEngine;

[System.Serializable]
public class ResizeGUI : MonoBehaviour
{
	public int imageWidth;
	public int imageHeight;
	public int imageX;
	public int imageY;
	
	public virtual void Start()
	{
		transform.localScale = Vector3.zero;
		imageWidth = (int)guiTexture.pixelInset.width;
		imageHeight = (int)guiTexture.pixelInset.height;
		imageX = (int)guiTexture.pixelInset.x;
		imageY = (int)guiTexture.pixelInset.y;
	}
	
	public virtual void Update()
	{
		// Example: on a 960-wide screen a 100-wide image becomes 960*100/480 = 200; integer
		// division truncates.
		int width = (Screen.width * imageWidth / 480);
		
		Rect widthInset = guiTexture.pixelInset;
		widthInset.width = width;
		guiTexture.pixelInset = widthInset;
		
		float height = (guiTexture.pixelInset.width * imageHeight / imageWidth);
		Rect heightInset = guiTexture.pixelInset;
		heightInset.height = height;
		guiTexture.pixelInset = heightInset;
		
		int x = (Screen.width * imageX / 480);
		Rect xInset = guiTexture.pixelInset;
		xInset.x = x;
		guiTexture.pixelInset = xInset;
		
		int y = (Screen.height * imageY / 320);
		Rect yInset = guiTexture.pixelInset;
		yInset.y = y;
		guiTexture.pixelInset = yInset;
	}
}
