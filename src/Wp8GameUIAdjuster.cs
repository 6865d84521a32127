using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class Wp8GameUIAdjuster : MonoBehaviour
{
    public int SizeOfBannerInPixels;
    public List<RectTransform> ButtonsToBeAdjusted;
    void Start()
    {
#if UNITY_WP8

        foreach (var rectagle in ButtonsToBeAdjusted)
        {
            rectagle.gameObject.AddComponent<CanvasScaler>();
            var canvasScaler = rectagle.GetComponent<CanvasScaler>();
            canvasScaler.scaleFactor = 1;

            var height = Screen.height;
            float topMargin = SizeOfBannerInPixels / (float)height;
            float bottomMargin = (rectagle.anchorMax.y - rectagle.anchorMin.y);

            rectagle.anchorMax = new Vector2(rectagle.anchorMax.x, 1 - topMargin);
            rectagle.anchorMin = new Vector2(rectagle.anchorMin.x, rectagle.anchorMax.y - bottomMargin);
        }
#endif    
    }
}
