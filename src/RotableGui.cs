/*
 * Draws a wheel texture through immediate-mode GUI, rotated to follow SteeringWheel's angle.
 * UpdateSettings builds a square rect whose side and offset scale with screen width, anchored to a
 * chosen screen corner or edge midpoint, and places the pivot at the rect's centre. OnGUI copies
 * the negated wheel angle. If the angle jumps more than 180 degrees in one call, OnGUI keeps the
 * old angle and sets trabado, which SteeringWheel reads to pull the wheel back.
 */
using UnityEngine;

[System.Serializable]
public enum AlignmentScreenpoint
{
	TopLeft,
	TopMiddle,
	TopRight,
	LeftMiddle,
	RightMiddle,
	BottomLeft,
	BottomMiddle,
	BottomRight,
}

[System.Serializable]
public class RotableGui : MonoBehaviour
{
    [ExecuteInEditMode()]
	
	public SteeringWheel steeringWheelScript;
	
    public Texture2D texture;
    public Color color = Color.white;
    public float angle;
	
    public Vector2 size = new Vector2(128, 128);
    public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.TopLeft;
    public Vector2 relativePosition = new Vector2(0,0);
	
	private Vector2 pos = new Vector2(0,0);
    private Rect rect;
    private Vector2 pivot;
	
	/// <summary>
	/// After each OnGUI this holds derecha, izquierda or null; it is set to null, not empty, on
	/// every call.
	/// </summary>
	public string trabado = string.Empty;
	
    public virtual void  Start()
	{
        UpdateSettings();
		transform.localScale = Vector3.zero;
	}
	
    public virtual void UpdateSettings()
    {
        Vector2 alignmentReferencePoint = new Vector2(0, 0);
		
        AlignmentScreenpoint alignamentScreenpoint = ScreenpointToAlign;
		
        if (alignamentScreenpoint == AlignmentScreenpoint.TopLeft)
            alignmentReferencePoint = new Vector2(0, 0);
        else if (alignamentScreenpoint == AlignmentScreenpoint.TopMiddle)
            alignmentReferencePoint = new Vector2(Screen.width / 2, 0);
        else if (alignamentScreenpoint == AlignmentScreenpoint.TopRight)
            alignmentReferencePoint = new Vector2(Screen.width, 0);
        else if (alignamentScreenpoint == AlignmentScreenpoint.LeftMiddle)
            alignmentReferencePoint = new Vector2(0, Screen.height / 2);
        else if (alignamentScreenpoint == AlignmentScreenpoint.RightMiddle)
            alignmentReferencePoint = new Vector2(Screen.width, Screen.height / 2);
        else if (alignamentScreenpoint == AlignmentScreenpoint.BottomLeft)
            alignmentReferencePoint = new Vector2(0, Screen.height);
        else if (alignamentScreenpoint == AlignmentScreenpoint.BottomMiddle)
            alignmentReferencePoint = new Vector2(Screen.width / 2, Screen.height);
        else if (alignamentScreenpoint == AlignmentScreenpoint.BottomRight)
            alignmentReferencePoint = new Vector2(Screen.width, Screen.height);
		
		// Example: a 960-wide screen gives a side of 960*128/480 = 256 px, and the height equals
		// the width.
		size.x = (Screen.width * 128) / 480;
		size.y = ((size.x * 128) / 128);
		
		relativePosition.x = (Screen.width * 80) / 480;
        // The y offset is the negative of the x offset, so the rect sits above the reference point
        // in GUI coordinates, where y grows downward.
        relativePosition.y = -((relativePosition.x * 128) / 128);
		
        pos = alignmentReferencePoint + relativePosition;
        // The rect is centred on pos, so pivot ends up equal to pos.
        rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
        pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
    }
	
    public virtual void  OnGUI()
    {
		float anguloAnterior = angle;
		angle = -steeringWheelScript.angle;
	
		trabado = null;
		
		// Example: previous 170 and new -20 differ by 190, which is over 180, so angle stays 170
		// and trabado becomes derecha.
		if(anguloAnterior - angle>180) {
			trabado = "derecha";
			angle = anguloAnterior;
		}
	
		if(angle - anguloAnterior>180) {
			trabado = "izquierda";
			angle = anguloAnterior;
		}
		
       // In the editor the layout is rebuilt every GUI call so it follows Game view resizes.
       if (Application.isEditor) UpdateSettings();

        // Restoring the saved GUI.matrix keeps the rotation from affecting GUI drawn later.
        Matrix4x4 backMatrix = GUI.matrix;

        GUIUtility.RotateAroundPivot(-angle, pivot);
        GUI.color = color;
        GUI.DrawTexture(rect, texture);

        GUI.matrix = backMatrix;
    }
}
