/*
 * Positions the play-scene header's pause button, coin display and score display vertically on
 * Start. Each element's anchored y comes from a with-banner or no-banner table while its x is
 * kept. isBanner starts true and is not changed here, so the with-banner values apply.
 */
using UnityEngine;

public class UpdatePositionHeaderCanvasPlay : MonoBehaviour
{
    [Header("các đối tượng con trong GameObject Header trong canvas play scene")]
    public GameObject btnPauseObj, coinObj, scoreObj;

    /// <summary>
    /// Index 0 is the pause button, 1 coin, 2 score; with a banner the pause button goes to -116
    /// and the other two to -146, without one all three sit at -35.
    /// </summary>
    readonly int[] coordinatesWithBanner = { -116, -146, -146 };
    readonly int[] coordinatesNoBanner   = { -35, -35, -35 };
    bool isBanner = true;

    void Start()
    {
        // All three objects need a RectTransform, or the writes below throw.
        RectTransform btnPauseTransform   = btnPauseObj.GetComponent<RectTransform>();
        RectTransform coinTransform       = coinObj.GetComponent<RectTransform>();
        RectTransform scoreTransform      = scoreObj.GetComponent<RectTransform>();


        if (isBanner)
        {
            btnPauseTransform.anchoredPosition   = new Vector2(btnPauseTransform.anchoredPosition.x,  coordinatesWithBanner[0]);
            coinTransform.anchoredPosition       = new Vector2(coinTransform.anchoredPosition.x,      coordinatesWithBanner[1]);
            scoreTransform.anchoredPosition      = new Vector2(scoreTransform.anchoredPosition.x,     coordinatesWithBanner[2]);
        }
        else
        {
            btnPauseTransform.anchoredPosition   = new Vector2(btnPauseTransform.anchoredPosition.x, coordinatesNoBanner[0]);
            coinTransform.anchoredPosition       = new Vector2(coinTransform.anchoredPosition.x,     coordinatesNoBanner[1]);
            scoreTransform.anchoredPosition      = new Vector2(scoreTransform.anchoredPosition.x,    coordinatesNoBanner[2]);
        }


    }

}
