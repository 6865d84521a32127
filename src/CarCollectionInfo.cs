/*
 * Tracks which quest parts of one car type are done and announces when all of them are finished.
 * RegisterQuestPartCompleted marks a part in ArePartsCompletedList. When every part is done and
 * the car is not yet recorded as completed, it saves each part index, raises
 * OnCarCollectionCompleted and then stores IsCompleted. Completion flags live in prefs keys built
 * from the car type name, and Start disables the component when the car was already fully
 * collected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CarCollectionInfo : MonoBehaviour {

    public CarMenuInfo.CarType carType;
    public int TotalPartsToCompleteQuest;
    public List<bool> ArePartsCompletedList;

    public delegate void CarCollectionCompletedDelegate(CarCollectionInfo carCollectionInfo);

    public event CarCollectionCompletedDelegate OnCarCollectionCompleted;

    /// <summary>
    /// True if the stored all-complete flag is set or if every list entry is true. An empty list
    /// also counts as complete, because All returns true when there are no elements.
    /// </summary>
    bool AreAllPartsCompleted
    {
        get
        {
            // The key is the car type name plus a fixed suffix, e.g. F1_2 reads "F1_2all
            // complted"; a stored 0 converts to false.
            var areAllPartsCompleted = System.Convert.ToBoolean(PlayerPrefs.GetInt(carType + "all complted"));
            if (areAllPartsCompleted)
                return true;
            return ArePartsCompletedList.All(questPart => questPart);
        }

        set { GamePrefs.SetInt(carType + "all complted", System.Convert.ToInt32(value)); }
    }

    void Start()
    {

        if (AreAllPartsCompleted)
        {
            enabled = false;
        }
    }

    public bool IsCompleted
    {
        // A stored nonzero int means completed, e.g. F1_2 reads "F1_2isCompleted".
        get { return System.Convert.ToBoolean(PlayerPrefs.GetInt(carType + "isCompleted")); }
        set
        {
            var convertedFromBoolToInt = System.Convert.ToInt32(value);
            GamePrefs.SetInt(carType + "isCompleted", convertedFromBoolToInt);
        }
    }

    public void RegisterQuestPartCompleted(int part)
    {
        // A part that is already marked is not marked again, but the completion check below still
        // runs.
        if (!ArePartsCompletedList[part])
        {
            ArePartsCompletedList[part] = true;

            var collectedCarNumberToString = string.Empty;
            switch (ArePartsCompletedList.Count(x => x))
            {
                case 1:
                    collectedCarNumberToString = "FIRST";
                    break;
                case 2:
                    collectedCarNumberToString = "SECOND";
                    break;
                case 3:
                    collectedCarNumberToString = "THIRD";
                    break;
            }
        }

        // IsCompleted stops the save and the event from running again for a car type already
        // recorded as completed.
        if (AreAllPartsCompleted && !IsCompleted)
        {
            for (int i = 0; i < ArePartsCompletedList.Count; i++)
            {
                SaveThatPartWasCompletedToPrefs(i);
            }

            // The event is raised before IsCompleted is stored, so a handler reading IsCompleted
            // still sees false.
            OnCarCollectionCompleted(this);
            IsCompleted = true;

        }

    }
    private void SaveThatPartWasCompletedToPrefs(int part)
    {
        // The key is the car type name followed by the index, e.g. F1_3 part 0 becomes "F1_30".
        GamePrefs.SetInt(carType.ToString() + part, 1);
    }
}
