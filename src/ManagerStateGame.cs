/*
 * Persistent singleton that switches among the menu, play and new-car states by toggling one
 * screen object and one canvas object for each. Assigning ChangedStateGame records the state,
 * hides all six objects and then shows the pair for that state; Start begins in Menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerStateGame : MonoBehaviour
{
    public List<GameObject> listScreen;

    public GameObject MenuScreen;

    public GameObject PlayScreen;

    public GameObject NewCarScreen;

    public GameObject MenuCanvas;

    public GameObject PlayCanvas;

    public GameObject NewCarCanvas;

    private static ManagerStateGame _instance = null;

    private StateGame currentStateGame;

    public StateGame CurrentStateGame
    {
        get
        {
            return this.currentStateGame;
        }
    }

    /// <summary>
    /// Write-only; reads go through CurrentStateGame.
    /// </summary>
    public StateGame ChangedStateGame
    {
        set
        {
            this.currentStateGame = value;
            this.UpdateChangeScreen(value);
        }
    }

    public static ManagerStateGame Instance
    {
        get
        {
            return ManagerStateGame._instance;
        }
    }

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its whole
        // GameObject at once, so Instance keeps pointing at the first; it is null until that first
        // Awake runs.
        if (ManagerStateGame._instance == null)
        {
            ManagerStateGame._instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(base.gameObject);
        }
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        this.ChangedStateGame = StateGame.Menu;
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
    }

    public void ShowScreen(GameObject activeObject)
    {
        // Hides only the three screens, leaving the canvases and the recorded state unchanged.
        this.HideScreen();
        // EnableGameObject logs a UnityException from SetActive instead of letting it propagate.
        activeObject.EnableGameObject(true);
    }

    private void HideScreen()
    {
        this.MenuScreen.EnableGameObject(false);
        this.PlayScreen.EnableGameObject(false);
        this.NewCarScreen.EnableGameObject(false);
    }

    private void UpdateChangeScreen(StateGame state)
    {
        this.MenuScreen.EnableGameObject(false);
        this.PlayScreen.EnableGameObject(false);
        this.NewCarScreen.EnableGameObject(false);
        this.MenuCanvas.EnableGameObject(false);
        this.PlayCanvas.EnableGameObject(false);
        this.NewCarCanvas.EnableGameObject(false);
        // A state other than these three leaves all six objects hidden.
        if (state == StateGame.Menu)
        {
            this.MenuScreen.EnableGameObject(true);
            this.MenuCanvas.EnableGameObject(true);
        }
        else if (state == StateGame.Play)
        {
            this.PlayScreen.EnableGameObject(true);
            this.PlayCanvas.EnableGameObject(true);
        }
        else if (state == StateGame.NewCar)
        {
            this.NewCarScreen.EnableGameObject(true);
            this.NewCarCanvas.EnableGameObject(true);
        }
    }
}
