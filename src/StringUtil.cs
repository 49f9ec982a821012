/*
 * Loads a key=value table from a Resources text asset named after the system language and answers
 * lookups from it. A missing key, a missing asset, or a lookup made before InitOnAwake runs
 * returns the caller's default.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 端末の言語に合わせた文字列を返す。
/// </summary>
public class StringUtil
{
    private Dictionary<string, string> table = new Dictionary<string, string>();

    /// <summary>
    /// Resources/言語名.txt を読み込む。1行に「キー=値」、値の中の \n は改行。
    /// </summary>
    public void InitOnAwake()
    {
        TextAsset textAsset = Resources.Load<TextAsset>(Application.systemLanguage.ToString());
        if (textAsset == null)
        {
            return;
        }
        foreach (string line in textAsset.text.Split('\n'))
        {
            int index = line.IndexOf('=');
            // The index test skips lines with no '=' and lines whose key would be empty. A
            // repeated key keeps its last value.
            if (index > 0)
            {
                table[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }
    }

    /// <summary>
    /// キーの文字列を返す。表に無ければ defaultString を返す。
    /// </summary>
    public string GetLocalizedString(string key, string defaultString)
    {
        string value;
        return table.TryGetValue(key, out value) ? value : defaultString;
    }
}
