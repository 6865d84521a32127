/*
 * Slides the game-mode panels in one second after Start, and forwards ranking-race and free-play
 * button presses to subscribers through events.
 */
using UnityEngine;
using Assets.Scripts;

public class SelectGameModeWindowController : WindowController
{
    public Transform ScrollPivotPosition;
    public SlideAppearPanel TopPanel;
    public SlideAppearPanel BottomPanel;


    public event ButtonClickedDelegate OnRankingRaceButtonClicked;
    public event ButtonClickedDelegate OnFreePlayButtonClicked;
    void Start()
    {
        
        // Invoke finds Show by its name string, so renaming the method breaks the delayed
        // entrance.
        Invoke("Show", 1);
       
    }

    public void Show()
    {
        
        TopPanel.Show();
        BottomPanel.Show();
    }

    public void Hide() {
        TopPanel.Hide();
        BottomPanel.Hide();
    }

    public void RankingRaceButtonClicked()
    {

        OnRankingRaceButtonClicked();
    }

    public void FreePlayButtonClicked()
    {
        OnFreePlayButtonClicked();
    }
}
