/*
 * Places the menu header's four child elements vertically according to whether room is kept for a
 * banner. On Start it reads each child's RectTransform and sets only its anchored y from one of
 * two fixed tables, keeping x. isBanner is private, starts true and is not changed here, so the
 * with-banner table is the one applied.
 */
using UnityEngine;

public class UpdatePositionHeader : MonoBehaviour
{
    [Header("các đối tượng con trong GameObject Header")]
    public GameObject dailyRewardObj, coinObj, bestScoreObj, tittleObject;

    /// <summary>
    /// Index order is daily reward, coin, best score, title; these are anchored y values, so with a
    /// banner everything sits lower, e.g. coin at -127 instead of -15 and the title at -260 instead
    /// of -160.
    /// </summary>
    readonly int[] coordinatesWithBanner = {-127, -127, -127, -260 };
    readonly int[] coordinatesNoBanner = {-15, -15, -15, -160 };
    bool isBanner = true;

    void Start()
    {
        // Each assigned object needs a RectTransform; GetComponent returns null otherwise and the
        // position writes below throw.
        RectTransform dailyRewardTransform = dailyRewardObj.GetComponent<RectTransform>();
        RectTransform coinTransform        = coinObj.GetComponent<RectTransform>()       ;
        RectTransform bestScoreTransform   = bestScoreObj.GetComponent<RectTransform>()  ;
        RectTransform tittleTransform      = tittleObject.GetComponent<RectTransform>()  ;

        if(isBanner)
        {
            // Building a new Vector2 from the current x is needed because anchoredPosition is a
            // struct property and its y cannot be set in place.
            dailyRewardTransform.anchoredPosition = new Vector2(dailyRewardTransform.anchoredPosition.x, coordinatesWithBanner[0]);
            coinTransform.anchoredPosition        = new Vector2(coinTransform.anchoredPosition.x, coordinatesWithBanner[1]);
            bestScoreTransform.anchoredPosition   = new Vector2(bestScoreTransform.anchoredPosition.x,coordinatesWithBanner[2]);
            tittleTransform.anchoredPosition      = new Vector2(tittleTransform.anchoredPosition.x, coordinatesWithBanner[3]);
        }
        else
        {
            dailyRewardTransform.anchoredPosition = new Vector2(dailyRewardTransform.anchoredPosition.x,       coordinatesNoBanner[0]);
            coinTransform.anchoredPosition        = new Vector2(coinTransform.anchoredPosition.x,              coordinatesNoBanner[1]);
            bestScoreTransform.anchoredPosition   = new Vector2(bestScoreTransform.anchoredPosition.x,         coordinatesNoBanner[2]);
            tittleTransform.anchoredPosition      = new Vector2(tittleTransform.anchoredPosition.x,            coordinatesNoBanner[3]);
        }

        
    }
}
