/*
 * Game-over popup. OpenClosePopup, triggered by OpenPopupGameOver, scales the popup in, fills the
 * coin, score and high-score texts, updates the stored best score, reports the result and mutes
 * five gameplay sound groups. OnDisable reverses the muting, collapses the popup and clears the
 * open flag. The buttons lead to the menu, a new run or the new-car screen, and a rewarded video
 * adds the run's coins once more.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupGameOverManager : MonoBehaviour
{
    [SerializeField]
    private GameObject effectStarPrefab;

    [SerializeField]
    private Text txtScore;

    [SerializeField]
    private Text txtCoin;

    [SerializeField]
    private GameObject hightScore;

    [SerializeField]
    private Button btnRecieveGift;

    [SerializeField]
    private Text contentCoin;

    [SerializeField]
    private Image iconCar;

    [SerializeField]
    private Sprite spriteCarBlack;

    [SerializeField]
    private Sprite spriteCarWhite;

    [SerializeField]
    private Text CoinGetInGame;

    [SerializeField]
    private Button btnVideo;

    public bool isOpenPopup = false;

    #region Onregister, unregister, onDisable, onEnable

    private void OnEnable()
    {
        // Cleared each time the popup object activates, so the label and the video reward count
        // only coins added after that.
        GameData.Instance.CointGetInGame = 0;
        GameManager.instance.register(this);
    }

    private void OnDisable()
    {
        // Unmutes the sound groups that OpenClosePopup muted.
        MasterAudio.UnmuteGroup("on_air");
        MasterAudio.UnmuteGroup("on_ground");
        MasterAudio.UnmuteGroup("crashes");
        MasterAudio.UnmuteGroup("shield");
        MasterAudio.UnmuteGroup("speed_up");
        this.isOpenPopup = false;
        base.transform.ScaleObject(0f, 0.1f, null);
        GameManager.instance.unregister(this);
    }

    #endregion Onregister, unregister, onDisable, onEnable

    #region implement XmlBUtton

    public void OnClickBackToMenu()
    {
        VmaxManager.Instance.ShowInterstitial();
        ManagerStateGame.Instance.ChangedStateGame = StateGame.Menu;
    }

    public void OnClickPlay()
    {
        ManagerStateGame.Instance.ChangedStateGame = StateGame.Play;
    }

    public void OnClickRecieveCar()
    {
        // Reachable from the button only while SetUpBtnRecieveCar leaves it interactable, that is
        // with at least 100 coins.
        GameData.Instance.Coin -= 100;
        ManagerStateGame.Instance.ChangedStateGame = StateGame.NewCar;
    }

    #endregion implement XmlBUtton

    #region Onsubcribe

    [Subscribe]
    public void OpenClosePopup(OpenPopupGameOver msg)
    {
        // Blocks a second message until OnDisable clears the flag; the flag is set even when
        // msg.isOpenPopup is false.
        if (isOpenPopup)
        {
            return;
        }

        isOpenPopup = true;
        PopupManagement.Instance.scratchScreen.SetActive(false);
        if (msg.isOpenPopup)
        {
            base.transform.ScaleObject(1f, 0.1f, null);
            txtCoin.text = msg.coint.ToString();
            txtScore.text = "score: " + msg.score.ToString() + " m";
            // A zero in-run count is shown as +1, matching the one coin OnClickWatchVideo grants
            // in that case.
            CoinGetInGame.text = GameData.Instance.CointGetInGame == 0 ? "+ " + 1 + " Coin" : "+ " + GameData.Instance.CointGetInGame + " Coin";
            hightScore.SetActive(true);
            string text = string.Empty;
            // Compared before the store is updated: with 120 stored, a score of 150 shows New High
            // Score: 150 m with stars, 90 shows High Score: 120 m, and 120 does not count as new.
            if (msg.score > GameData.Instance.BestScore)
            {
                hightScore.SetActive(true);
                GameData.Instance.BestScore = msg.score;
                text = "New High Score: ";
                this.EffectStar();
            }
            else
            {
                text = "High Score: ";
                hightScore.SetActive(true);
            }

            hightScore.transform.FindChild("Text").GetComponent<Text>().text = text + GameData.Instance.BestScore.ToString() + " m";
            MyGA.ReportGameResult(msg.score);
        }
        else
        {
            base.transform.ScaleObject(0f, 0.1f, null);
        }

        SetUpBtnRecieveCar();

        MasterAudio.MuteGroup("on_air");
        MasterAudio.MuteGroup("on_ground");
        MasterAudio.MuteGroup("crashes");
        MasterAudio.MuteGroup("shield");
        MasterAudio.MuteGroup("speed_up");
    }

    #endregion Onsubcribe

    private void EffectStar()
    {
        for (int i = 0; i < 10; i++)
        {
            // Integer Random.Range excludes its upper bound, giving x in -200..199 and y in
            // -100..99; the y offset doubles as the star's tilt in degrees.
            int offsetX = Random.Range(-200, 200);
            int offsetY = Random.Range(-100, 100);
            GameObject star = Instantiate(this.effectStarPrefab);
            star.transform.parent = this.hightScore.transform;
            star.transform.localScale = new Vector3(1f, 1f, 1f);
            star.transform.localRotation = Quaternion.Euler(0f, 0f, offsetY);
            star.transform.localPosition = new Vector3(offsetX, offsetY);
        }
    }

    public void OnClickWatchVideo()
    {
        VmaxManager.Instance.ShowRewardVideo(delegate (bool success)
        {
            if (success)
            {
                // Adds the run's coin count again, or 1 when it is 0: with 7 coins earned, Coin
                // grows by 7.
                GameData.Instance.Coin += (GameData.Instance.CointGetInGame == 0 ? 1 : GameData.Instance.CointGetInGame);
                txtCoin.text = GameData.Instance.Coin.ToString();
                SetUpBtnRecieveCar();
                MasterAudio.PlaySound("x2");
                btnVideo.transform.gameObject.SetActive(false);
            }
        });
    }

    private void SetUpBtnRecieveCar()
    {
        btnRecieveGift.interactable = GameData.Instance.Coin >= 100;
        // Coins still missing for a car: at 70 coins it is 30, with the dark icon and a disabled
        // button; at 130 it is -30, which picks the light icon and is shown as 0.
        int surplusCoin = 100 - GameData.Instance.Coin;
        iconCar.sprite = (surplusCoin <= 0) ? this.spriteCarWhite : this.spriteCarBlack;
        if (surplusCoin <= 0)
        {
            surplusCoin = 0;
        }
        this.contentCoin.text = surplusCoin + " coin for new car";
    }
}
