/*
 * Lets the player enter a nick. At start it shows the stored nick in the input, its placeholder
 * and two labels elsewhere; on save it stores the chosen name, updates those labels and raises
 * OnNameChosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseNameWindowController : MonoBehaviour
{

    public Text PlayerNameInput;
    public Text InputPlaceHolder;
    public InputField nameInputField;
    public Text NameInRankingWindow;
    public Text NameInProfilePanel;

    public delegate void NameChosenDelegate();
    public event NameChosenDelegate OnNameChosen;


    public void Start()
    {
        if (Assets.Scripts.PlayerInfoPrefs.HasNameBeenChoosen())
        {
            InputPlaceHolder.text = Assets.Scripts.PlayerInfoPrefs.Nick;
            PlayerNameInput.text = Assets.Scripts.PlayerInfoPrefs.Nick;
            NameInRankingWindow.text = Assets.Scripts.PlayerInfoPrefs.Nick;
            NameInProfilePanel.text = Assets.Scripts.PlayerInfoPrefs.Nick;
        }
    }

    public void FocuseOnInput()
    {
        nameInputField.Select();
        nameInputField.ActivateInputField();

    }

    public void SaveNameClicked()
    {
        string nickName;

        // An empty input falls back to the placeholder text, which Start filled with the stored
        // nick. Saving without typing therefore keeps the previous name, or the placeholder's
        // inspector text when no name was stored yet.
        if (PlayerNameInput.text.Length < 1)
        {
            nickName = InputPlaceHolder.text;
        }
        else
        {
            nickName = PlayerNameInput.text;
        }

        //Save Player Input to prefs
        Assets.Scripts.PlayerInfoPrefs.Nick = nickName;

        // Player name for ranking purposes
        NameInRankingWindow.text = nickName;
        NameInProfilePanel.text = nickName;

        OnNameChosen();
    }
}
