/*
 * First story screen. It shows localized story text beside a NEXT button and loads scene index 2
 * when the button is pressed or ten seconds after Start, whichever comes first.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Story1 : MonoBehaviour {
    public GUIStyle buttonStyle;
    bool showNext;
    public GUIStyle textStyle;
    StringUtil stringUtil;

    // Use this for initialization
    void Start()
    {
        // The timer refers to NextScean by name as a string, so renaming the method makes Invoke
        // fail to call it. The font scaling below runs once and truncates toward zero.
        Invoke("NextScean", 10.0f);
        buttonStyle.fontSize = (int)(buttonStyle.fontSize * Density.Value);
        textStyle.fontSize = (int)(textStyle.fontSize * Density.Value);
        // Created in Start because OnGUI needs it for the story label; Start runs before the first
        // GUI pass.
        stringUtil = new StringUtil();
        stringUtil.InitOnAwake();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        GUILayout.Space(15.0f);
        GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
        GUILayout.Space(20.0f);

        if (GUILayout.Button("NEXT >>", buttonStyle))
        {
            NextScean();
        }

        GUILayout.Space(20.0f);
        GUILayout.EndHorizontal();
        GUILayout.Space(Screen.width / 10);
        GUILayout.BeginHorizontal();
        GUILayout.Space(Screen.width * 3 / 7);
        // The text is looked up again on every GUI pass. The English string passed with the key
        // uses explicit line breaks for its layout.
        GUILayout.Label(stringUtil.GetLocalizedString("story1", "The clown finished the last day of \nthe circus performance and slept.\n\nAnd he felt sense of incongruity \n to his body and woke up at midnight.\n\n \"I feel my body to be heavy.\"\n\nHe wondered and stood in front of a mirror.\n"), textStyle);
        GUILayout.Space(Screen.width / 18);
        GUILayout.EndHorizontal();
    }

    void ShowNext()
    {
        showNext = true;

    }
    void NextScean()
    {
        Application.LoadLevel(2);
    }
}
