/*
 * Main menu controller that wires UI buttons to popups, stored settings, scene restarts and calls
 * into the Android plugin held in apm. Popups are opened through PlayPopupOpener by handing it a
 * popup object and the canvas, and Close relies on currentPopup having been set by
 * OneButtonSetting. The ad popups are filled from a '$'-separated argument string, and their
 * images are downloaded with WWW inside coroutines. Whaff and CheckClosed share a stored time
 * through DataUtil, which decides whether the home ad is requested.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class MainManager : MonoBehaviour
{
    public GameObject SettingPopup, EndPopup, fackBookAdPopup, fackBookAdPopup2, Loading, TwoButtonPopup, OneButtonPopup;

    public GameObject currentPopup;

    public Canvas m_canvas;
    public Text qualityText, vibrationText;
    public Toggle qualityToggle, vibrationToggle,adToggle;
    public MobileMoviePlayer player;
    public AndroidPluginManager apm;

    void Start()
	{
        // Plugin initialisation is put off to a coroutine rather than called directly here.
        StartCoroutine(InAppInit());
        GooglePlayGame.Instance.SetGM(this);
    }
    IEnumerator InAppInit()
    {
        // Waiting one frame moves the init call to the next frame, after every object's Start for
        // this frame has run.
        yield return null;
        apm.CallAndroid_InitInApp("");
    }
    public void Whaff()
    {
        System.DateTime now = System.DateTime.Now;
        // TimeSpan.Days keeps only whole days, so 23 hours since the stored time gives 0 and no
        // ad, while 25 hours gives 1.
        int elapsedDays = (now - DataUtil.GetTime()).Days;
        if (elapsedDays >= 1)
        {
            apm.CallAndroid_facebookHomeAdCall("1");
        }
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back does nothing while the end popup or the first ad popup is already showing, so
            // repeated presses do not stack requests.
            if (!EndPopup.activeSelf && !fackBookAdPopup.activeSelf)
            {
                EndPopClick();
            }
        }
	}

    public void OneButtonSetting(string Message, string type)
    {
        // The popup layout is fixed: child 1 holds the message text and child 2 the button, so
        // reordering children breaks this.
        Button b = OneButtonPopup.transform.GetChild(2).GetComponent<Button>();
        OneButtonPopup.transform.GetChild(1).GetComponent<Text>().text = Message;
        // Old listeners are cleared first, because the same button is reused for each message and
        // would otherwise run every earlier action.
        b.onClick.RemoveAllListeners();
        if (type.Equals("suceess"))
        {
            b.onClick.AddListener(delegate { ReStart(); });
        }
        if(type.Equals("close"))
        {
            // Only the "close" type sets currentPopup, which Close needs; any other type leaves it
            // pointing at the previous popup.
            currentPopup = OneButtonPopup;
            b.onClick.AddListener(delegate { Close(); });
        }
    }

    public void MoviePlay()
    {
        player.Play(); 
    }

    public void OneButtonClick()
    {
        MasterAudio.PlaySound("CloseButtonWoosh");
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = OneButtonPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
    }
    public void TwoButtonClick()
    {
        MasterAudio.PlaySound("CloseButtonWoosh");
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = TwoButtonPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
    }

    public void Close()
    {
        MasterAudio.PlaySound("CloseButtonWoosh");
        // currentPopup must be set and carry a Popup component before this runs.
        currentPopup.GetComponent<Popup>().Close2();
    }

    public void ReStart()
    {
        var transition = new SceneTransition();
        transition.scene = "HomeScenePortrait";
        transition.duration = 2;
        // Colour channels are given on the 0–255 scale and divided to Unity's 0–1 range; 61/255 is
        // about 0.24.
        transition.color = new Color(61f / 255f, 192f / 255f, 222f / 255f);
        transition.PerformTransition();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void SettingPopClick()
    {
        // Toggles show the opposite of the stored flags: low quality on means the quality toggle
        // is off, and no vibration on means the vibration toggle is off.
        if(DataUtil.GetLowQuality())
        {
            qualityToggle.isOn = false;
        }
        else
        {
            qualityToggle.isOn = true;
        }
        if (DataUtil.GetNoVibration())
        {
            vibrationToggle.isOn = false;
        }
        else
        {
            vibrationToggle.isOn = true;
        }
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = SettingPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
    }

    public void EndPopClick()
    {
            apm.CallAndroid_facebookEndAdCall("1");
    }

    public void QualityChanged()
    {
        // Each call flips the stored flag, so it has to be called exactly once per toggle change
        // to stay in step with the UI.
        DataUtil.SetLowQuality(!DataUtil.GetLowQuality());
    }

    public void VibrationChanged()
    {
        DataUtil.SetNoVibration(!DataUtil.GetNoVibration());
    }

    public IEnumerator FacebookGameAd(string FacebookAdArg)
    {
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = fackBookAdPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();

        // The argument must split into at least six parts; indexes 0, 2, 3 and 5 are read, so
        // "a$b$c$d$e$url" puts the image URL in arg[5].
        string[] arg = FacebookAdArg.Split('$');

        fackBookAdPopup.transform.GetChild(1).GetComponent<Text>().text = arg[0];
        fackBookAdPopup.transform.GetChild(2).GetComponent<Text>().text = arg[2];
        fackBookAdPopup.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = arg[3];
        WWW www = new WWW(arg[5]);
        // Execution resumes here only once the download finishes; the popup is already open with
        // its text filled in while the image loads.
        yield return www;
        Texture2D mTex = www.texture;
        if (mTex != null)
        {
            Image m_image = fackBookAdPopup.transform.GetChild(0).GetChild(9).GetComponent<Image>();
            m_image.sprite = Sprite.Create(mTex, new Rect(0, 0, mTex.width, mTex.height), new Vector2(0.5f, 0.5f));
            m_image.gameObject.SetActive(true);
        }

        // Disposing the WWW frees the download once its texture has been copied into the sprite.
        www.Dispose();
    }

    public void FacebookFail()
    {
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = EndPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
    }

    public void FackbookAdClick()
    {
        apm.CallAndroid_facebookEndAdClick("1");
    }

    public void AdchoicesClick()
    {
        Transform adchoices = fackBookAdPopup.transform.GetChild(6);
        Transform adchoicesText = fackBookAdPopup.transform.GetChild(7);

        // An x position of 360 or more means the ad-choices icon is collapsed, so the first tap
        // slides it out to 250 and shows its label, and a second tap while expanded goes to the
        // plugin.
        if (adchoices.localPosition.x >= 360)
        {
            adchoices.DOLocalMoveX(250, 0.3f);
            adchoicesText.DOScaleX(1, 0.3f);
            // Stopping every coroutine on this component cancels a pending collapse, so each tap
            // restarts the three-second timer.
            StopAllCoroutines();
            StartCoroutine(AdChoiceReset());
        }
        else
        {
            apm.CallAndroid_AdChoice("3");
        }
    }

    public IEnumerator AdChoiceReset()
    {
        Transform adchoices = fackBookAdPopup.transform.GetChild(6);
        Transform adchoicesText = fackBookAdPopup.transform.GetChild(7);

        // After three seconds the icon slides back to 360, which is the value AdchoicesClick
        // checks for the collapsed state.
        yield return new WaitForSeconds(3);
        adchoices.DOLocalMoveX(360, 0.15f);
        adchoicesText.DOScaleX(0, 0.1f);
    }

    public IEnumerator FacebookGameAd2(string FacebookAdArg)
    {
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = fackBookAdPopup2;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();

        string[] arg = FacebookAdArg.Split('$');

        // This popup reads arg[0], arg[3], arg[4] and arg[5], so it needs the same six-part string
        // as FacebookGameAd.
        fackBookAdPopup2.transform.GetChild(1).GetComponent<Text>().text = arg[0];
        fackBookAdPopup2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = arg[3];
        WWW www = new WWW(arg[5]);
        yield return www;
        Texture2D mTex = www.texture;
        if (mTex != null)
        {
            Image m_image = fackBookAdPopup2.transform.GetChild(0).GetChild(0).GetComponent<Image>();
            m_image.sprite = Sprite.Create(mTex, new Rect(0, 0, mTex.width, mTex.height), new Vector2(0.5f, 0.5f));
            m_image.gameObject.SetActive(true);
        }

        www.Dispose();

        // The second image is downloaded only after the first has finished and been disposed.
        WWW www2 = new WWW(arg[4]);
        yield return www2;
        Texture2D mTex2 = www2.texture;
        if (mTex2 != null)
        {
            Image m_image2 = fackBookAdPopup2.transform.GetChild(0).GetChild(1).GetComponent<Image>();
            m_image2.sprite = Sprite.Create(mTex2, new Rect(0, 0, mTex2.width, mTex2.height), new Vector2(0.5f, 0.5f));
            m_image2.gameObject.SetActive(true);
        }

        www2.Dispose();
    }

    public void FackbookAdClick2()
    {
        apm.CallAndroid_facebookHomeAdClick("1");
    }

    public void AdchoicesClick2()
    {
        Transform adchoicesText = fackBookAdPopup2.transform.GetChild(7);

        Debug.Log(adchoicesText.localScale.x);
        // Here the label's x scale is the state flag: 0 means collapsed, and AdChoiceReset2 scales
        // it back to 0.
        if (adchoicesText.localScale.x == 0)
        {
            adchoicesText.DOScaleX(1, 0.3f);
            StopAllCoroutines();
            StartCoroutine(AdChoiceReset2());
        }
        else
        {
            apm.CallAndroid_AdChoice("4");
        }
    }

    public IEnumerator AdChoiceReset2()
    {
        Transform adchoicesText = fackBookAdPopup2.transform.GetChild(7);

        yield return new WaitForSeconds(3);
        adchoicesText.DOScaleX(0, 0.1f);
    }

    public void CheckClosed()
    {
        if(adToggle.isOn)
        {
            // Saving the current time while the toggle is on stops Whaff from requesting the home
            // ad until at least one whole day has passed.
            DataUtil.SetTime(System.DateTime.Now);
        }
    }
}
