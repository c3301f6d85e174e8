/*
 * Runs the gameplay HUD and pause menu through one static instance. Awake registers the instance,
 * shows the saved current level and loads four battery sprites from Resources. setFuel takes the
 * current and maximum fuel and updates the readout and battery icon. The pause methods move the
 * panel on or off screen while stopping or restoring game time, and the sound methods flip the
 * saved preference and relabel the button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    public int level;
    public int fuelBattery;

    public Text lvelText;
    public Text fuelText;
    public Image fuelImage;

    [SerializeField] public GameObject pausePanel;

    public Button soundButton;
    public Button pauseButton;
    private Sprite BATTERY1;
    private Sprite BATTERY2;
    private Sprite BATTERY3;
    private Sprite BATTERY4;

    void Awake()
    {
        MakeSingleton();

        setLevel();
        // Starts in band 4, so the image keeps its existing sprite until fuel first drops to 80
        // percent or below.
        fuelBattery = 4;
        BATTERY1 = Resources.Load<Sprite>("battery1");
        BATTERY2 = Resources.Load<Sprite>("battery2");
        BATTERY3 = Resources.Load<Sprite>("battery3");
        BATTERY4 = Resources.Load<Sprite>("battery4");

        pausePanel = GameObject.FindGameObjectWithTag("pause_panel");
    }
    // Use this for initialization
    void Start()
    {

    }

    public void setLevel()
    {
        level = GamePreferences.GetCurrentLevel();
        lvelText.text = string.Format("Level: {0}", level);
    }

    public void setFuel(float fuel, float maxFuel)
    {
        // When the field is unset, the text is found by tag among all Text objects; if several
        // carry the tag, the last one found is used.
        if (fuelText == null)
        {
            Text[] txts = FindObjectsOfType<Text>();
            foreach (Text txt in txts)
            {
                if (txt.tag == GameConstants.TAG_FUEL_TEXT)
                {
                    fuelText = txt;
                }
            }
        }
        float percent = fuel / maxFuel;


        fuelText.text = string.Format(" {0:N2}", fuel);
        // The sprite changes only when the band changes. Example: fuel 25 of 100 gives 0.25, which
        // is band 2. A maxFuel of 0 yields infinity or NaN rather than an exception, and NaN
        // matches no band.
        if (percent > 0.8 && fuelBattery != 4)
        {
            fuelImage.sprite = BATTERY4;
            fuelBattery = 4;
        }
        else if (percent > 0.3 && percent <= 0.8 && fuelBattery != 3)
        {
            fuelImage.sprite = BATTERY3;
            fuelBattery = 3;
        }
        else if (percent > 0.1 && percent <= 0.3 && fuelBattery != 2)
        {
            fuelImage.sprite = BATTERY2;
            fuelBattery = 2;
        }
        else if (percent <= 0.1 && fuelBattery != 1)
        {
            fuelImage.sprite = BATTERY1;
            fuelBattery = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPausePanel()
    {
        pausePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        SetSoundText();
        // A time scale of 0 stops physics and scaled waits such as WaitForSeconds until
        // HidePausePanel sets it back to 1.
        Time.timeScale = 0f;
    }

    public void HidePausePanel()
    {

        pausePanel.transform.position = new Vector2(0.0f, -10000f);
        Time.timeScale = 1f;
    }

    public void QuitGame()
    {
        // Time scale carries across scene loads, so it is reset first; otherwise the menu would
        // open frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(GameConstants.SCENE_MAIN_MENU);
    }

    public void MakeSingleton()
    {
        if (instance != null)
        {
            // The older controller is destroyed rather than this one, so the newest scene's UI
            // references are the ones in use.
            Destroy(instance.gameObject);
        }
        instance = this;
        // Survives scene loads until the next gameplay scene's controller replaces it, so only one
        // is kept.
        DontDestroyOnLoad(gameObject);
    }

    public void SetSoundText()
    {
        if (GamePreferences.GetIsSoundOn())
        {
            soundButton.GetComponentInChildren<Text>().text = "V Sound";
        }
        else
        {
            soundButton.GetComponentInChildren<Text>().text = " Sound";
        }
    }

    public void SetSound()
    {
        if (GamePreferences.GetIsSoundOn())
        {
            GamePreferences.SetIsSoundOn(false);

        }
        else
        {
            GamePreferences.SetIsSoundOn(true);
        }
        SetSoundText();
    }
}
