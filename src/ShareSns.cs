using UnityEngine;

/// <summary>
/// 画像をSNSでシェアする。Androidでは各アプリへインテントを送り、それ以外ではシェア用のURLを開く。
/// </summary>
public class ShareSns
{
    private AndroidJavaObject activity;

    public void InitOnAwake()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void ShareTwitter(string text, string url, string imagePath)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the text and URL travel together as one EXTRA_TEXT string, joined by a
            // space.
            Share("com.twitter.android", text + " " + url, imagePath);
        }
        else
        {
            Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text + " " + url));
        }
    }

    public void ShareFacebook(string text, string url, string imagePath)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Share("com.facebook.katana", text + " " + url, imagePath);
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(url));
        }
    }

    public void ShareLine(string imagePath)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Share("jp.naver.line.android", null, imagePath);
        }
        else
        {
            Application.OpenURL("line://msg/image/" + imagePath);
        }
    }

    // 画像（とテキスト）をACTION_SENDのインテントで指定のアプリに送る。
    private void Share(string packageName, string text, string imagePath)
    {
        using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND"))
        {
            using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
            {
                // Each of these Intent setters returns the intent itself, hence the typed calls;
                // the returned objects are not used.
                intent.Call<AndroidJavaObject>("setType", "image/png");
                intent.Call<AndroidJavaObject>("setPackage", packageName);
                // LINE passes null text, so no EXTRA_TEXT is added and only the image is sent.
                if (text != null)
                {
                    intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text);
                }
                AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
                intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri);
                activity.Call("startActivity", intent);
            }
        }
    }
}
