/*
 * Process-wide, lazily created store for score, coins, best score, audio toggles, vehicle
 * selection and the daily-gift and car lists. Best score, coins, both audio toggles and the
 * vehicle type go to PlayerPrefs; score and the in-run coin count live only in memory. Setters
 * raise change events that views such as UiScreenPlayManager subscribe to, and two helper methods
 * turn calls into GameManager messages.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    private static GameData _instanceSingleton;
    /// <summary>
    /// -1 marks a value not yet read: Score and CointGetInGame turn it into 0, while BestScore and
    /// Coin load their PlayerPrefs entry on first read.
    /// </summary>
    private int score = -1;
    private int bestScore = -1;
    private int coin = -1;
    private int cointGetInGame = -1;
    private int idSelectedCar;
    private GameObject currentModelVerhicle;
    private TypeVehicle currentTypeVehicle;
    private List<DailyGiftInformation> informationDailyGift = new List<DailyGiftInformation>();
    private List<VerhicleInformation> carInfors = new List<VerhicleInformation>();

    public event CreateEventByDelegateWithParameter<int> ChangedValueScore;
    public event CreateEventByDelegateWithParameter<int> ChangedValueBestScore;
    public event CreateEventByDelegateWithParameter<int> ChangedValueCoin;
    public event CreateEventByDelegateWithParameter<bool> ChangedValueSound;
    public event CreateEventByDelegateWithParameter<bool> ChangedValueMusic;

    private GameData()
    {
    }

    public static GameData Instance
    {
        get
        {
            if (GameData._instanceSingleton == null)
            {
                // Created on first access; the private constructor leaves this property as the
                // only way to get an instance.
                GameData._instanceSingleton = new GameData();
            }
            return GameData._instanceSingleton;
        }
    }

    public int Score
    {
        get
        {
            if (this.score < 0)
            {
                this.score = 0;
            }
            return this.score;
        }
        set
        {
            this.score = value;
            // Score is not persisted; each assignment raises ChangedValueScore, which
            // UiScreenPlayManager shows with an " m" suffix.
            if (this.ChangedValueScore != null)
            {
                this.ChangedValueScore(value);
            }
        }
    }

    public int BestScore
    {
        get
        {
            if (this.bestScore < 0)
            {
                this.bestScore = PlayerPrefs.GetInt("BestScore", 0);
            }
            return this.bestScore;
        }
        set
        {
            // Reading BestScore first loads the stored value, so the comparison holds across
            // sessions: with 120 stored, setting 100 or 120 does nothing, while setting 150 saves
            // it and raises ChangedValueBestScore.
            if (value > this.BestScore)
            {
                this.bestScore = value;
                PlayerPrefs.SetInt("BestScore", value);
                if (this.ChangedValueBestScore != null)
                {
                    this.ChangedValueBestScore(value);
                }
            }
        }
    }

    public int Coin
    {
        get
        {
            if (this.coin < 0)
            {
                this.coin = PlayerPrefs.GetInt("Coin", 0);
            }
            return this.coin;
        }
        set
        {
            // Every assignment, even one that lowers or repeats the value, is saved and raises
            // ChangedValueCoin.
            this.coin = value;
            PlayerPrefs.SetInt("Coin", value);
            if (this.ChangedValueCoin != null)
            {
                this.ChangedValueCoin(value);
            }
        }
    }

    public int CointGetInGame
    {
        get
        {
            if (this.cointGetInGame < 0)
            {
                this.cointGetInGame = 0;
            }
            return this.cointGetInGame;
        }
        set
        {
            this.cointGetInGame = value;
        }
    }

    public bool EnableSound
    {
        get
        {
            // Read from PlayerPrefs on each access; a missing key counts as enabled.
            return PlayerPrefs.GetInt("EnableSound", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("EnableSound", value ? 1 : 0);
            if (this.ChangedValueSound != null)
            {
                this.ChangedValueSound(value);
            }
        }
    }

    public bool EnableMusic
    {
        get
        {
            return PlayerPrefs.GetInt("EnableMusic", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("EnableMusic", value ? 1 : 0);
            if (this.ChangedValueMusic != null)
            {
                this.ChangedValueMusic(value);
            }
        }
    }

    public List<DailyGiftInformation> InformationDailyGift
    {
        get
        {
            return informationDailyGift;
        }
        set
        {
            informationDailyGift = value;
        }
    }

    public List<VerhicleInformation> CarInfors
    {
        get
        {
            return carInfors;
        }

        set
        {
            carInfors = value;
        }
    }

    public int IdSelectedCar
    {
        get
        {
            return idSelectedCar;
        }

        set
        {
            idSelectedCar = value;
        }
    }

    public GameObject CurrentModelVerhicle
    {
        get
        {
            return currentModelVerhicle;
        }

        set
        {
            currentModelVerhicle = value;
        }
    }

    public TypeVehicle CurrentTypeVehicle
    {
        get
        {
            return currentTypeVehicle;
        }

        set
        {
            currentTypeVehicle = value;
            // Only the enum name is saved; later reads return the in-memory field.
            PlayerPrefs.SetString("TypeVehicle", value.ToString());
        }
    }

    public void RunScoreOrStop(bool value)
    {
        // UiScreenPlayManager.MsgToCountScore handles this message and stores the flag.
        MsgRunCountScore msgRunCountScore = new MsgRunCountScore();
        msgRunCountScore.isRun = value;
        GameManager.instance.publish(msgRunCountScore);
    }

    public void SentScoreToPopupGameOver(int score)
    {
        // Publishes OpenPopupCountTimeMsg, which ContinuePopupManager.OpenPopupCountTime handles
        // by starting the continue countdown; the game-over popup opens only later from there.
        var msg = new OpenPopupCountTimeMsg();
        msg.score = score;
        GameManager.instance.publish(msg);
    }
}
