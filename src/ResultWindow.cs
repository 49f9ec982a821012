/*
 * Draws the end-of-run result panel with immediate-mode GUI and lets the player share a screenshot
 * of it. WeightText supplies the run's lowest weight and item counts, and StringUtil supplies
 * localized labels. ShowWindow and HideWindow toggle both the isResultShow flag that gates drawing
 * and the object's active state. A share button logs an analytics event and starts a coroutine
 * that captures the screen through FileUtil, waits a second, has the image scanned and then passes
 * the resulting path to ShareSns.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class ResultWindow : MonoBehaviour
{
    /// <summary>
    /// Gates OnGUI drawing; ShowWindow and HideWindow keep it in step with the object's active
    /// state.
    /// </summary>
    public bool isResultShow = false;
    /// <summary>
    /// Found in Start. OnGUI reads it on every pass without a null check, so the scene must contain
    /// a WeightText before the panel is shown.
    /// </summary>
    private WeightText weightText;
    public GUIStyle textStyle;
    public GUIStyle specialTextStyle;
    public GUIStyle twitterStyle;
    public GUIStyle facebookStyle;
    public GUIStyle lineStyle;
    string twitterShareText;
    string facebookShareText;
    string lineShareText;

    bool captureingImage = false;
    string screenShotImageUrl;
	/// <summary>
	/// Marker that is shown only when the finished run set a new best, and hidden again by
	/// HideWindow.
	/// </summary>
	public GameObject bestText;
    private string localizedBest;
    private string localizedRamen;
    private string localizedCake;

    /// <summary>
    /// Receives the share-button events. It must be assigned in the inspector because it is used
    /// without a null check.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;
    private ShareSns shareSNS;
    private StringUtil stringUtil;
    
    void Awake()
    {
        // Created in Awake rather than Start so that Start, which reads localized strings from
        // StringUtil, finds both helpers already initialized.
        shareSNS = new ShareSns();
        shareSNS.InitOnAwake();
        stringUtil = new StringUtil();
        stringUtil.InitOnAwake();
    }

	// Use this for initialization
	void Start () {
        weightText = FindObjectOfType<WeightText>();
        // Scales the inspector font sizes by screen density once at startup. The cast truncates:
        // 20 at density 1.5 becomes 30, and 15 at density 1.5 becomes 22.
        textStyle.fontSize = (int)(textStyle.fontSize * Density.Value);
        specialTextStyle.fontSize = (int)(specialTextStyle.fontSize * Density.Value);

        // The fixed labels are cached here, while the unit and rank strings are looked up again on
        // every OnGUI pass.
        localizedBest = stringUtil.GetLocalizedString("best", "最低体重: ");
        localizedRamen = stringUtil.GetLocalizedString("ramen", "ラーメン: ");
        localizedCake = stringUtil.GetLocalizedString("bigcake", "大ケーキ: ");
        twitterShareText = stringUtil.GetLocalizedString("twitter_share", "Twitter");
        facebookShareText = stringUtil.GetLocalizedString("facebook_share", "Facebook");
        lineShareText = stringUtil.GetLocalizedString("line_share", "LINE");
	
        twitterStyle.fontSize = (int)(twitterStyle.fontSize * Density.Value);
        facebookStyle.fontSize = (int)(facebookStyle.fontSize * Density.Value);
        lineStyle.fontSize = (int)(lineStyle.fontSize * Density.Value);
	}

    void OnGUI()
    {
        if (isResultShow)
        {
            // The arithmetic is done in integers before the float assignment. A 1080-pixel-wide
            // screen gives 1080*4=4320, then /9=480, then /3=160 pixels.
            float buttonWidth = Screen.width*4/9 / 3;
            GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
            {
                // Pushes the stats block down to three eighths of the screen height, and the next
                // space shifts it about 42% of the width to the right.
                GUILayout.Space(Screen.height * 3 / 8);
                GUILayout.BeginHorizontal();
                {
                    GUILayout.Space((Screen.width * 2.1f / 5.0f));
                    GUILayout.BeginVertical(GUILayout.Height(Screen.height * 2 / 7));
                    {
                        // getLightWeight returns the lowest weight of the current run, not the
                        // stored all-time best.
                        GUILayout.Label(localizedBest + weightText.getLightWeight().ToString("F1") + "kg", textStyle);
                        GUILayout.Label(localizedRamen + weightText.ramenCount.ToString() + stringUtil.GetLocalizedString("ramen_unit", "杯"), textStyle);
                        GUILayout.Label(localizedCake + weightText.cakeCount.ToString() + stringUtil.GetLocalizedString("bigcake_unit", "個"), textStyle);
                        GUILayout.Space(10f);

                        // Takes the first threshold above the run's lowest weight. For 47.3, the
                        // checks for 10 to 40 fail and the check for under 50 passes, so the 50 kg
                        // line and its rank text are shown. A weight of 95 or more shows neither
                        // line.
                        if (weightText.getLightWeight() < 10f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "10" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under10l", "まさか、幽霊？レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 20f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "20" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under20l", "骨皮筋衛門レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 30f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "30" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under30l", "ひょろひょろレベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 40f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "40" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under40l", "パリコレ出場レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 50f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "50" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under50l", "モデル体型レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 60f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "60" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under60l", "人気ピエロレベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 65f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "65" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under65l", "祝！サーカス復帰レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 70f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "70" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under70l", "祝！標準体型レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 75f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "75" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under75l", "祝！脱メタボレベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 80f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "80" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under80l", "あれ、顔やせた？レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 85f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "85" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under85l", "脱肥満レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 90f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "90" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under90l", "あれ、少しやせた？レベル"), specialTextStyle);
                        }
                        else if (weightText.getLightWeight() < 95f)
                        {
                            GUILayout.Label(stringUtil.GetLocalizedString("achieve_pre", "") + "95" + stringUtil.GetLocalizedString("achieve_after", "kg切り達成！"), specialTextStyle);
                            GUILayout.Label(stringUtil.GetLocalizedString("under95l", "ダイエット開始レベル"), specialTextStyle);
                        }
                    }

		            GUILayout.EndVertical();
                }
        		GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				{
					GUILayout.Space(Screen.width/4);
                    // The minimum height keeps a 185:50 ratio to the width, so a 160-pixel button
                    // is at least 50*160/185, about 43.2 pixels, tall.
                    if (GUILayout.Button(twitterShareText, twitterStyle, GUILayout.MinWidth(buttonWidth),GUILayout.MinHeight(50f*buttonWidth/185f)))
                    {
                        // The event is logged as soon as the button is pressed, before the capture
                        // starts, so it counts taps whatever happens to the share itself.
                        googleAnalytics.LogEvent("ScreenShot", "share_result", "twitter", 0L);

                        // The coroutine runs on this component. Since HideWindow deactivates the
                        // object, hiding the panel stops a share that is still waiting on its
                        // capture.
                        StartCoroutine(ShareTwitter());
                    }
					GUILayout.Space(10f);
					if (GUILayout.Button(lineShareText, lineStyle, GUILayout.MinWidth(buttonWidth),GUILayout.MinHeight(50f*buttonWidth/185f)))
					{
                        googleAnalytics.LogEvent("ScreenShot", "share_result", "LINE", 0L);

                        StartCoroutine(ShareLine());
						
					}
					GUILayout.Space(Screen.width/4);
				}
                GUILayout.EndHorizontal();
				GUILayout.Space(Screen.width/4);
            }
            GUILayout.EndArea();
        }
    }

    /// <summary>
    /// Activates the object and shows the best marker only if weightText has been found and reports
    /// a new best. If this runs before Start, weightText is still null and the marker stays hidden.
    /// </summary>
    public void ShowWindow(float _score, int _ramenCount, int _cakeCount)
    {
        isResultShow = true;
        gameObject.SetActive(true);
        if ((weightText != null) && (weightText.isUpdateBestScore) && (bestText != null))
        {
            bestText.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivating the object also stops OnGUI calls and any share coroutine still in progress.
    /// </summary>
    public void HideWindow()
    {
        isResultShow = false;
        gameObject.SetActive(false);
        if (bestText != null)
        {
            bestText.SetActive(false);
        }
    }

    // Twitterでシェアする。
    IEnumerator ShareTwitter()
    {
        // Waits for the whole capture-and-scan coroutine, so the callback has already shared the
        // image before the capture event below is logged.
        yield return StartCoroutine(CaptureScreenCoroutine((string imagePath) =>
        {
            // The tweet text is the localized hashtag string and the app link, with the captured
            // image path attached.
            shareSNS.ShareTwitter(stringUtil.GetLocalizedString("twitter_tag", ""), stringUtil.GetLocalizedString("app_url", ""), imagePath);
        }));

        googleAnalytics.LogEvent("ScreenShot", "capture", "capture screen", 0L);
    }

    // Facebookでシェアする。
    IEnumerator ShareFacebook()
    {
        yield return StartCoroutine(CaptureScreenCoroutine((string imagePath) =>
        {
            shareSNS.ShareFacebook(stringUtil.GetLocalizedString("sns_str", ""), stringUtil.GetLocalizedString("app_url", ""), imagePath);
        }));
    }

    // LINEでシェアする。
    IEnumerator ShareLine()
    {
        // LINE receives only the image path, with no text or link.
        yield return StartCoroutine(CaptureScreenCoroutine((string imagePath) =>
        {
            shareSNS.ShareLine(imagePath);
        }));
    }

    // Screenshotを撮影する。
    IEnumerator CaptureScreen(System.Action<string> callback)
    {
        captureingImage = true;
        System.DateTime dateTime = System.DateTime.Now;

        Application.CaptureScreenshot("screenShot"+dateTime.ToString("yyyyMMddhhmmss")+".png");

        googleAnalytics.LogEvent("ScreenShot", "capture", "capture screen", 0L);

        yield return new WaitForSeconds(1);
        captureingImage = false;

        screenShotImageUrl = Application.persistentDataPath + "/screenShot" + dateTime.ToString("yyyyMMddhhmmss") + ".png";

        callback(screenShotImageUrl);
    }
    
    /// <summary>
    /// Shared by every share action: it captures under a new name, waits, resolves the final path
    /// through FileUtil and hands that path to the callback.
    /// </summary>
    IEnumerator CaptureScreenCoroutine(System.Action<string> callback)
    {
        // Tick-based names differ on each capture, so repeated shares neither overwrite nor rescan
        // an older image.
        string fileName = "screenshot" + System.DateTime.Now.Ticks + ".png";
        FileUtil.CaptureScreenShot(fileName);

        // The screenshot is not written at the moment of the call, so the one-second wait gives
        // the file time to exist before it is scanned and shared.
        yield return new WaitForSeconds(1);

        // On Android this returns the gallery path after requesting a scan; on other platforms it
        // returns the persistentDataPath location.
        string filePath = FileUtil.ScanMedia(fileName);
        
        callback(filePath );
    }
}
