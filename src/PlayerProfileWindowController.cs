/*
 * A profile panel that binds a toggle to the stored gyroscope steering setting and opens the
 * privacy policy address set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileWindowController : MonoBehaviour {
    public string PrivacyPolicyLink;
    public Toggle gyroSteeringToggle;
    void Start() {
        // The listener is added before isOn is set. When the stored value differs from the
        // toggle's state, the change event fires and writes that same value back.
        gyroSteeringToggle.onValueChanged.AddListener((value) => {
            SetGyroscopeSteeringSetting(value);
        });

        gyroSteeringToggle.isOn = Assets.Scripts.PlayerInfoPrefs.GyroScopeSteeringIsOn;
    }

    public void LoadPrivacyPolicyLink()
    {
        Application.OpenURL(PrivacyPolicyLink);
    }

    public void SetGyroscopeSteeringSetting(bool value) {
        Assets.Scripts.PlayerInfoPrefs.GyroScopeSteeringIsOn = value;
    }

    public void SwitchMovingAimingPlacement()
    {
        
    }
}
