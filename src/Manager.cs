/*
 * Holds the playing and paused flags that other components read through IsPlaying and getIsPause,
 * and hands the start and end of a round to the result window. On Start it sends the game to the
 * first story scene until the isFirstLaunch preference is 0, and it caches the ResultWindow and
 * WeightText that GameStart and GameOver use.
 */
using UnityEngine;

/// <summary>
/// ゲームの進行（開始・終了・一時停止）を管理する。
/// </summary>
public class Manager : MonoBehaviour
{
    private bool isPlaying = false;
    private bool isPause = false;
    private ResultWindow resultWindow;
    private WeightText weightText;

    // Use this for initialization
    void Start()
    {
        // 初回起動時はストーリーを表示する。（Story2で0にセットされる）
        if (PlayerPrefs.GetInt("isFirstLaunch", 1) == 1)
        {
            Application.LoadLevel(1);
        }
        // LoadLevel does not stop this method, so the lookups still run when a story scene has
        // been queued.
        resultWindow = FindObjectOfType<ResultWindow>();
        weightText = FindObjectOfType<WeightText>();
    }

    /// <summary>
    /// ゲームを開始し、結果ウインドウを隠す。
    /// </summary>
    public void GameStart()
    {
        isPlaying = true;
        resultWindow.HideWindow();
    }

    /// <summary>
    /// ゲームを終了し、最低体重と各アイテム数を結果ウインドウに表示する。
    /// </summary>
    public void GameOver()
    {
        isPlaying = false;
        resultWindow.ShowWindow(weightText.getLightWeight(), weightText.ramenCount, weightText.cakeCount);
    }

    public bool IsPlaying()
    {
        return isPlaying;
    }

    public bool getIsPause()
    {
        return isPause;
    }

    // アプリがバックグラウンドに回ったとき（戻ったとき）にUnityから呼ばれる。
    void OnApplicationPause(bool pauseStatus)
    {
        isPause = pauseStatus;
    }
}
