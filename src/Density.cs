/*
 * Scale factor equal to dpi divided by 160, so 320 dpi gives 2; a dpi of 0 gives 1.
 */
using UnityEngine;

/// <summary>
/// 画面密度の倍率。Androidの基準の160dpiを1とする。
/// </summary>
public class Density
{
    public static float Value
    {
        get { return Screen.dpi == 0 ? 1.0f : Screen.dpi / 160.0f; }
    }
}
