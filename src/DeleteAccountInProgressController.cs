/*
 * Shows the progress window for account deletion and then one of two result messages, each of
 * which reveals a button back to the Menu scene. Only the success message wipes local data,
 * calling PlayerPrefs.DeleteAll to remove every stored key.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteAccountInProgressController : MonoBehaviour {

    public Text Message;
    public Color SuccessfulColor;
    public Color UnSuccessfulColor;
    public GameObject BackToMenuButton;

    public void ShowDeleteAccountInProgressWindow()
    {
        gameObject.SetActive(true);
    }

    public void ShowDeleteSuccessfulMessage()
    {
        Message.color = SuccessfulColor;
        PlayerPrefs.DeleteAll();
        Message.text = "Account Deleted!";
        BackToMenuButton.SetActive(true);
    }

    public void ShowDeleteUnsuccessfulMessage()
    {
        Message.color = UnSuccessfulColor;
        Message.text = "Account Not Deleted - Connection Problem!";
        BackToMenuButton.SetActive(true);
    }

    public void BackToMainMenuClicked()
    {
        Application.LoadLevel("Menu");
    }
}
