/*
 * Sets isTouch each frame when the left mouse button is held or any touch lies over the
 * GUITexture; it is cleared first, so it reflects only this frame.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {

	public bool isTouch;
    private GUITexture gui;
	void Start () 
	{
	    this.isTouch = false;
		this.gui = this.GetComponent<GUITexture>();
	}
	
	void Update () 
	{
		this.isTouch = false;
		if (Input.GetMouseButton(0) && this.gui.HitTest(Input.mousePosition))
        {
			this.isTouch = true;	
		}
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (this.gui.HitTest(touch.position))
            {
                this.isTouch = true;
            }
        }
    }
}
