/*
 * Second story screen. It shows localized text beside a NEXT button and, through the button or a
 * ten-second timer, ends the story and returns to scene index 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Story2 : MonoBehaviour {
    public GUIStyle buttonStyle;
    bool showNext;
    public GUIStyle textStyle;
    StringUtil stringUtil;


    void Awake()
    {
        // Created in Awake so it exists before any OnGUI pass reads it.
        stringUtil = new StringUtil();
        stringUtil.InitOnAwake();
    }
	// Use this for initialization
	void Start () {
        // EndStory is called by name through Invoke. Pressing NEXT first loads the next scene, and
        // the pending call is cancelled along with this object.
        Invoke("EndStory", 10.0f);
        buttonStyle.fontSize = (int)(buttonStyle.fontSize * Density.Value);
        textStyle.fontSize = (int)(textStyle.fontSize * Density.Value);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        GUILayout.Space(15.0f);
        GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
        GUILayout.Space(20.0f);

        if (GUILayout.Button("NEXT >>", buttonStyle))
        {
            EndStory();
        }

        GUILayout.Space(20.0f);
        GUILayout.EndHorizontal();
        GUILayout.Space(Screen.width / 14);
        GUILayout.BeginHorizontal();
        GUILayout.Space(Screen.width * 3 / 7);
        GUILayout.Label(stringUtil.GetLocalizedString("story2", "\"Oh no!\"\n\nHis body became very fat.\n\n\"I may not appear in a circus in future.\"\n\n\"It is like the end of the world!\""), textStyle);
        GUILayout.Space(Screen.width / 18);
        GUILayout.EndHorizontal();
    }

    void ShowNext()
    {
        showNext = true;

    }
    void EndStory()
    {
        // Sets the first-launch flag to 0 before returning to scene index 0, so the stored value
        // is written as 0 whenever the story ends.
        PlayerPrefs.SetInt("isFirstLaunch", 0);
        Application.LoadLevel(0);
    }
}
