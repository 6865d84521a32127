/*
 * Shows and hides a panel by moving its SmoothMovement target between an active and an inactive
 * Transform. The panel starts at the inactive spot unless DontApplyStartPosition is set.
 * Keyboard-related panels also shift while the touch keyboard is visible.
 */
using UnityEngine;

public class SlideAppearPanel : MonoBehaviour {
    public SmoothMovement _panelSmothMovement;
    public Transform PanelActivePosition;
    public Transform PanelDisactivePosition;
    public Transform PanelOnKeyboardVisiblePosition;
    public bool isKeyBoardRealated;
    public bool DontApplyStartPosition;
    //HACK TO OVERCOME PROBLEM WITH PHON KEYBOARD



    void Start()
    {
        if (!DontApplyStartPosition)
        {
            // Snaps to the hidden position, so the panel starts off-screen before any Show.
            this.transform.position = PanelDisactivePosition.position;
        }
    }

    void Update()
    {
        if (isKeyBoardRealated)
        {
            // Only a shown panel follows the keyboard: it moves to the keyboard position while the
            // keyboard is visible and back otherwise. A hidden panel is left alone.
            if (_panelSmothMovement.target == PanelActivePosition || _panelSmothMovement.target == PanelOnKeyboardVisiblePosition)
            {
                if (TouchScreenKeyboard.visible)
                {
                    _panelSmothMovement.target = PanelOnKeyboardVisiblePosition;
                }
                else
                {
                    _panelSmothMovement.target = PanelActivePosition;
                }
            }
        }
    }

    public void Show()
    {
		
        _panelSmothMovement.target = PanelActivePosition;
    }
    public void Hide()
    {
        _panelSmothMovement.target = PanelDisactivePosition;
    }

}
