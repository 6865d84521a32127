/*
 * Runs the car-selection menu: browsing cars in array order, saving an unlocked car as current,
 * and granting car points earned from rewarded videos. Points are capped at 15. Each new point is
 * stored, and if the total equals some car's unlock cost, that car is announced, made the saved
 * choice and logged to analytics. Locked-state panels are shown again once the short-lived point
 * and unlock panels close, which Invoke schedules by method name after two seconds.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class SelectCarWindowController : MonoBehaviour {
	public Transform ScrollPivotPosition, ScrollPivotPositionOnFreePlay, OnEnabledPositionOnFreePlay, OnEnabledPosition;
    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;
    public SlideAppearPanel CarLockedPanel;
    public SlideAppearPanel GetCarPointsPanel, YouEarnedCarPointPanel, NewCarUnlockedPanel;
    public Image NewCarUnlockedImage;
    public CarMenuInfo[] Cars;
    public CarMenuInfo CurrentCar; 
    public Text playerCarParts;

    public SmoothMovement CameraMovement;
     
  
    public event ButtonClickedDelegate OnPlayButtonClicked;

    public event ButtonClickedDelegate OnBackButtonClicked;
  

    public event ButtonClickedDelegate OnFreePlayButtonClicked;
    public void PlayButtonClicked()
    {
        OnPlayButtonClicked();
    }

    public void FreePlayButtonClicked()
    {
        OnFreePlayButtonClicked();
 
    }

    public void BackButtonClicked()
    {
       OnBackButtonClicked();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        TopPanel.Show();
        BottomPanel.Show();
    
    }

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
    }


    void Start () {
        // The stored current car name must match one entry in Cars; First throws otherwise.
        CurrentCar = Cars.First(car=>car.carType.ToString()==PlayerInfoPrefs.CurrentCar);
        CurrentCar.Activate();
	}

    public void ShowGetCarPointsPanel()
    {
        GetCarPointsPanel.Show();
        CarLockedPanel.Hide();

    }

    public void ShowYouEarnedCarPointPanel()
    {
        // At 15 points earning stops entirely. At 14, the point raises the total to 15 and any car
        // costing 15 unlocks.
        if (PlayerInfoPrefs.CarPointsCollected < 15)
        {
            YouEarnedCarPointPanel.Show();
            PlayerInfoPrefs.CarPointsCollected++;
            // The counter shows the total against the car on screen, such as 7/10, not against a
            // car that may unlock next.
            playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            // The part index recorded is the new point total, so the parts are marked 1, 2, 3 and
            // so on in order.
            PlayerInfoPrefs.SetWasPartCollected(PlayerInfoPrefs.CarPointsCollected,true);
            ShowNewCarUnlockedPanelIfCarWasUnlocked();

            Invoke("HideYouEarnedCarPointPanel", 2);
        }
    }

    public void HideGetCarPointsWindowByCancelButton()
    {
        GetCarPointsPanel.Hide();
        if (CurrentCar.isLocked())
        {
            CarLockedPanel.Show();
        }

    }
    public void HideGetCarPointsWindow()
    {
        GetCarPointsPanel.Hide();

    }



    public void ShowNewCarUnlockedPanelIfCarWasUnlocked()
    {
        HideGetCarPointsWindow();
        // A car is announced only when its cost equals the total exactly, so it unlocks at the
        // moment its threshold is hit. If costs repeat, FirstOrDefault picks the earliest car.
        var unlockedCar = Cars.FirstOrDefault(car=>car.carPointToUnlock ==PlayerInfoPrefs.CarPointsCollected);
        if (unlockedCar != null)
        {
            NewCarUnlockedImage.sprite = unlockedCar.CarImage;
            NewCarUnlockedPanel.Show();
            // The unlocked car becomes the stored choice, but CurrentCar on screen is not changed.
            PlayerInfoPrefs.CurrentCar = unlockedCar.carType.ToString();
            var eventName = unlockedCar.carType + " unlocked";
        var eventData = new Dictionary<string, object>
    {
        { unlockedCar.carType + " unlocked", 0 }
    };
            UnityAnalytics.CustomEvent(eventName, eventData);
            Invoke("HideNewCarUnlockedPanel", 2);
        }
        else if(CurrentCar.isLocked())
        {
            CarLockedPanel.Show();
        }
    }

    private void HideNewCarUnlockedPanel()
    {
        NewCarUnlockedPanel.Hide();
        if (CurrentCar.isLocked())
        {
            CarLockedPanel.Show();
        }
    }

    public void HideYouEarnedCarPointPanel()
    {
        YouEarnedCarPointPanel.Hide();

    }

    public void NextCar()
    {
        // Browsing stops at both ends of the array instead of wrapping around.
        if (CurrentCar.carType != Cars.Last().carType)
        {
            CurrentCar.Disactivate();
            CurrentCar = GetNextCar();
            if (!CurrentCar.isLocked())
            {
                // Only unlocked cars are saved as the current choice. A locked car is shown with
                // its progress, and the previously saved car stays stored.
                PlayerInfoPrefs.CurrentCar = CurrentCar.carType.ToString();
                CarLockedPanel.Hide();
            }
            else
            {
                CarLockedPanel.Show();
                playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            }
            CurrentCar.Activate();
        }
    }

    public void PreviusCar()
    {
        if (CurrentCar.carType != Cars.First().carType)
        {
            CurrentCar.Disactivate();
            CurrentCar = GetPrevCar();

            if (!CurrentCar.isLocked())
            {
                PlayerInfoPrefs.CurrentCar = CurrentCar.carType.ToString();
                CarLockedPanel.Hide();
            }
            else
            {
                CarLockedPanel.Show();
                playerCarParts.text = PlayerInfoPrefs.CarPointsCollected + "/" + CurrentCar.carPointToUnlock;
            }

            CurrentCar.Activate();
        }
    }

    private CarMenuInfo GetNextCar()
    {
        // The next car is found by the enum value plus one, so Cars must be ordered by carType
        // starting at 0. For example, car type 2 must sit at index 2.
        return Cars[(int) CurrentCar.carType + 1];
    }

    private CarMenuInfo GetPrevCar()
    {
        return Cars[(int)CurrentCar.carType - 1];
    }


}
