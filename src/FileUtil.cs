/*
 * Saves screenshots and makes them visible in the device gallery. CaptureScreenShot and ScanMedia
 * must get the same file name, and ScanMedia must run after the capture has been written. On
 * Android the capture goes to a relative path that climbs to DCIM/Camera, and ScanMedia asks the
 * media scanner to index that path. On other platforms ScanMedia only builds a path under
 * persistentDataPath.
 */
using UnityEngine;

public class FileUtil
{
    public FileUtil()
    { }

    public static void CaptureScreenShot(string fileName)
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            Application.CaptureScreenshot("../../../../DCIM/Camera/" + fileName);
        }else
        {
            Application.CaptureScreenshot(fileName);
        }
    }

    //写真アプリにスキャンさせる
    public static string ScanMedia(string fileName)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return Application.persistentDataPath + "/" + fileName;
        }

        // 画像を写真アプリのギャラリーに表示するには、
        // スキャンしてデータベースに入れ込む必要がある
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject context = obj_Activity.Call<AndroidJavaObject>("getApplicationContext"))
                {

                    using (var claz = new AndroidJavaClass("android.media.MediaScannerConnection"))
                    {
                        using (AndroidJavaClass clsEnviroment = new AndroidJavaClass("android.os.Environment"))
                        {
                            using (AndroidJavaObject sdcard = clsEnviroment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                            {
                                // The path is rebuilt from the external storage root, not taken
                                // from the capture, so it matches the saved image only when the
                                // relative capture path above lands in this same DCIM/Camera
                                // folder.
                                string path = sdcard.Call<string>("toString") + "/DCIM/Camera/" + fileName;
                                Debug.Log("search path : " + path);
                                claz.CallStatic("scanFile", context, new string[] { path }, new string[] { "image/png" }, null);
                                return path;
                            }
                        }
                    }
                }
            }
        }
    }
}
