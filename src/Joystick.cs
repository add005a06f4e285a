using UnityEngine;

/* Joystick is the touch pad on a GUITexture: a touch inside the pad gives its offset from the pad's
	centre, as a fraction of half the pad's size, kept within the boundary; no touch gives zero. */

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public Boundary guiBoundary = new Boundary();

	private GUITexture gui;

	public virtual void Start ()
	{
		gui = GetComponent<GUITexture>();
		guiBoundary.min = new Vector2(-1, -1);
		guiBoundary.max = new Vector2(1, 1);
	}

	public virtual void Update ()
	{
		position = Vector2.zero;
		Rect inset = gui.pixelInset;
		for(int i = 0; i < Input.touchCount; i++)
		{
			Vector2 touch = Input.GetTouch(i).position;
			if(inset.Contains(touch))
			{
				position.x = Mathf.Clamp((touch.x - inset.center.x) / (inset.width / 2), guiBoundary.min.x, guiBoundary.max.x);
				position.y = Mathf.Clamp((touch.y - inset.center.y) / (inset.height / 2), guiBoundary.min.y, guiBoundary.max.y);
			}
		}
	}
}
