using UnityEngine;

/// <summary>
/// Scales the texture's pixelInset from a 480x320 layout to the current screen each frame.
/// </summary>
[System.Serializable]
public class ResizeGUI : MonoBehaviour
{
	public int imageWidth;
	public int imageHeight;
	public int imageX;
	public int imageY;
	
	public virtual void Start()
	{
		// Zero scale leaves the image sized only by pixelInset, which the code below drives.
		transform.localScale = Vector3.zero;
		imageWidth = (int)guiTexture.pixelInset.width;
		imageHeight = (int)guiTexture.pixelInset.height;
		imageX = (int)guiTexture.pixelInset.x;
		imageY = (int)guiTexture.pixelInset.y;
	}
	
	public virtual void Update()
	{
		int  W = (Screen.width * imageWidth / 480);
		
		Rect R = guiTexture.pixelInset;
		R.width = W;
		guiTexture.pixelInset = R;
		
		// Height follows the new width to keep the aspect ratio; a zero imageWidth divides by
		// zero.
		float T = (guiTexture.pixelInset.width * imageHeight / imageWidth);
		Rect Q = guiTexture.pixelInset;
		Q.height = T;
		guiTexture.pixelInset = Q;
		
		// Example: x of 40 on an 800-wide screen becomes 800*40/480 = 66 after integer division.
		int Y = (Screen.width * imageX / 480);
		Rect A = guiTexture.pixelInset;
		A.x = Y;
		guiTexture.pixelInset = A;
		
		int X = (Screen.height * imageY / 320);
		Rect P = guiTexture.pixelInset;
		P.y = X;
		guiTexture.pixelInset = P;
	}
}
