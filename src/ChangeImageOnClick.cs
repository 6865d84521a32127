/*
 * Swaps an Image between two sprites according to an RCCUIController's input value, treating
 * anything above 0.1 as pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageOnClick : MonoBehaviour {
    public RCCUIController Rccngui;
    public bool isPressed;

    public Image Image;

    public Sprite Normal;
    public Sprite SpriteWhenClicked;
	
	void Update () {

        if (Rccngui.input > 0.1f)
        {
            // isPressed guards each branch so the sprite is assigned only on the frame the state
            // changes, not every frame.
            if (!isPressed)
            {
                Image.sprite = SpriteWhenClicked;
                isPressed = true;
            }
        }
        else
        {
            if (isPressed)
            {
                Image.sprite = Normal;
                isPressed = false;
            }
        }
	}
}
