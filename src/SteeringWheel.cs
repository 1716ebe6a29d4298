/*
 * Turns pointer input near the bottom-left corner into a steering angle, which RotableGui reads
 * and draws. Each Update eases the angle toward 0, or resets it near plus or minus 180 when
 * RotableGui reports trabado. A mouse button or touch inside a square 1.3 times the wheel size
 * then overrides the angle.
 */
using UnityEngine;

[System.Serializable]
public class SteeringWheel : MonoBehaviour
{
	public RotableGui rotableGUIScript;
	
	public Vector2 pivotPoint = new Vector2(80,80);
	public Touch finger; 
	
	public float angle;
	
	public virtual void  Update()
	{
		// The pivot copies RotableGui's offset, with y negated because Input uses bottom-up screen
		// coordinates.
		pivotPoint.x = rotableGUIScript.relativePosition.x;
		pivotPoint.y = -rotableGUIScript.relativePosition.y;
		
		if(string.IsNullOrEmpty(rotableGUIScript.trabado)) {
			angle = Mathf.Lerp(angle, 0, 2 * Time.deltaTime);
		}
		else if(rotableGUIScript.trabado == "derecha") {
		// Lerp from -180 with a small t lands just past -180; for example, t=0.033 gives about
		// -174.
		angle = Mathf.Lerp(-180, 0, 2 * Time.deltaTime);
		}
		else if(rotableGUIScript.trabado == "izquierda") {
		angle = Mathf.Lerp(180, 0, 2 * Time.deltaTime);
		}
		
		if ((Application.platform != RuntimePlatform.Android) && (Application.platform != RuntimePlatform.IPhonePlayer) && (Application.platform != RuntimePlatform.WP8Player))
		{
			if(Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
			{
			if(Input.mousePosition.x>0 && Input.mousePosition.x<rotableGUIScript.size.x*1.3f && Input.mousePosition.y>0 && Input.mousePosition.y<rotableGUIScript.size.y*1.3f)
			{
				if(Input.mousePosition.x<pivotPoint.x)
				{
				// Vector2.Angle is unsigned (0 to 180), so the sign comes from the side of the
				// pivot the pointer is on.
				angle = -Vector2.Angle(new Vector2(0, 1), Input.mousePosition - (Vector3)pivotPoint);
				}
				else
				{
				angle = Vector2.Angle(new Vector2(0, 1), Input.mousePosition - (Vector3)pivotPoint);
				}
			}
			}
		}
		else
		{
		foreach (Touch touch in Input.touches)
		{
			if(touch.position.x>0 && touch.position.x<rotableGUIScript.size.x*1.3f && touch.position.y>0 && touch.position.y<rotableGUIScript.size.x*1.3f)
			{
				if(touch.position.x<pivotPoint.x)
				{
				angle = -Vector2.Angle(new Vector2(0, 1), touch.position - pivotPoint);
				}
				else
				{
				angle = Vector2.Angle(new Vector2(0, 1), touch.position - pivotPoint);
				}
			}
		}
		}
	}
}
