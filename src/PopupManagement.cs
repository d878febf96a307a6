using UnityEngine;

/// <summary>
/// Scene singleton holding the popups and animated bars that the managers open and close.
/// </summary>
public class PopupManagement : MonoBehaviour
{
    public static PopupManagement Instance;

    public GameObject scratchScreen;
    public GameObject countTimePopup;
    public GameObject creditPopup;
    public GameObject pausePopup;

    public Animator FooterMenu;
    public Animator HeaderMenu;
    public Animator FooterSelectCar;
    public Animator HeaderPlay;

    private void Awake()
    {
        Instance = this;
    }
}
