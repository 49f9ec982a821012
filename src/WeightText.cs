/*
 * Tracks the player's weight during a run and the lowest weight ever reached. The Start coroutine
 * lowers the weight by 0.1 every half second while Manager reports play without a pause, and
 * pickups adjust it through changeWeight. Update keeps an all-time low, stored in PlayerPrefs, and
 * a per-run low for the result screen. It uses isEnd so the end-of-run save and the restart reset
 * each run only once.
 */
using UnityEngine;
using System.Collections;

public class WeightText : MonoBehaviour
{

    public float weight = 100.0f;
    private float reduceWeightUnit = -0.1f;
    private string weightText;

    private float interval = 0.5f;
    private string lightWeightText; // 体重の最低記録。

    private float lightScore = 100.0f; //初期値を100に設定しておく。
    /// <summary>
    /// Lowest weight of the current run only; it is reset to 100 on restart and returned by
    /// getLightWeight.
    /// </summary>
    private float tmpLightScore = 100.0f;
    private string highScoreKey = "light"; //lightのキー
    private bool isEnd = false; // 結果ウインドウが発生したかどうか。

    // 結果ウインドウにて使用する。
    public int ramenCount = 0;
    public int cakeCount = 0;
    private string bestLabel;

    public bool isUpdateBestScore = false;

    private Manager manager;
    private StringUtil stringUtil;

    void Awake()
    {
        stringUtil = new StringUtil();
        stringUtil.InitOnAwake();
    }

    // Use this for initialization
    IEnumerator Start()
    {
        manager = FindObjectOfType<Manager>();
        // ハイスコア取得。
        lightScore = PlayerPrefs.GetFloat(highScoreKey, 100.0f);
        bestLabel = stringUtil.GetLocalizedString("record", "BEST:");
        // Loops for the object's whole lifetime. At 0.1 kg per 0.5 s, ten seconds of play takes
        // the weight from 100.0 to 98.0.
        while (true)
        {
            if (manager.IsPlaying() && !manager.getIsPause())
            {
                changeWeight(reduceWeightUnit);
            }
            yield return new WaitForSeconds(interval);
        }
    }

    void Update()
    {
        // Only a strictly lower weight counts, so matching the stored best does not flag a new
        // record.
        if (lightScore > weight)
        {
            lightScore = weight;
            isUpdateBestScore = true;
        }

        if (tmpLightScore >= weight)
        {
            tmpLightScore = weight;
        }
        // 再度スタートボタンが押されたら。
        if (manager.IsPlaying() && isEnd)
        {
            // isEnd is true only after a finished run, so this block runs once, on the first frame
            // of the next run.
            resetWeight();
            lightWeightText = "";
            isEnd = false; // 結果ウインドウをリセット。条件分岐。
            tmpLightScore = 100.0f;
            isUpdateBestScore = false;

        }

        // 負けた時に結果ウインドウが表示され、前回の最低体重が表示される。
        if (!manager.IsPlaying() && !isEnd)
        {
            // Set first so the save and the label build happen once per finished run.
            isEnd = true;
            Save(); // ハイスコアのセーブ
            lightWeightText = bestLabel + lightScore.ToString("F1") + "kg";
        }
    }

    public void changeWeight(float diffWeight)
    {
        weight = weight + diffWeight;
        weightText = weight.ToString("F1") + "kg";
    }

    /// <summary>
    /// 体重と各アイテム数を初期化する。結果表示中にいったんセーブし、その後で初期化。
    /// </summary>
    private void resetWeight()
    {
        ramenCount = 0;
        cakeCount = 0;
        weight = 100.0f;
        weightText = weight.ToString("F1") + "kg";

        float hiScore = PlayerPrefs.GetFloat(highScoreKey, 0.0f);
        if (hiScore < lightScore)
        {
            lightWeightText = bestLabel + hiScore.ToString("F1") + "kg";
        }
    }

    public float getWeight()
    {
        return weight;
    }
    /// <summary>
    /// ハイスコアをキー「light」で保存する。
    /// </summary>
    private void Save()
    {
        PlayerPrefs.SetFloat(highScoreKey, lightScore);
        PlayerPrefs.Save();
    }

 	/// <summary>
 	/// Resets the stored best to 100 and saves it; the per-run low and the record flag are left
 	/// unchanged.
 	/// </summary>
 	public void ResetLightWeight()
    {
        lightScore=100.0f;
        Save();
        lightWeightText = bestLabel + lightScore.ToString("F1") + "kg";
    }

    public string getWeightText()
    {
        return weightText;
    }

    public string getLightWeightText()
    {
        return lightWeightText;
    }

    public float getLightWeight()
    {
        return tmpLightScore;
    }
}
