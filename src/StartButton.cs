/*
 * Draws a row near the bottom of the screen with a centered button, one third of the screen wide,
 * that starts the game through Manager when no game is in progress.
 */
using UnityEngine;

/// <summary>
/// スタートボタン。
/// </summary>
public class StartButton : MonoBehaviour {
    public bool isStart;
    Manager manager;
    public GUIStyle style;

    // Use this for initialization
    void Start()
    {
        manager = FindObjectOfType<Manager>();
    }

    void OnGUI()
    {
        // 画面解像度の比率を求める
        float rate = 1136 / (float)Screen.width;
        
        // ボタンサイズ
        float buttonX = 512.0f;
        float buttonY = 139.0f;

        GUILayout.BeginVertical();
        {
            GUILayout.Space(Screen.height*4/5);
            GUILayout.BeginHorizontal();
            {
                GUILayout.Space(Screen.width / 3);
				// IsPlaying is checked first, so the button is not drawn at all while a game runs.
				// Its height is 0.271 of its width: a 1200-wide screen gives a 400 by 108.4
				// button.
				if(!manager.IsPlaying() && GUILayout.Button("", style,GUILayout.Width(Screen.width/3),GUILayout.Height(Screen.width*0.271f/3.0f)))
                {
                    manager.GameStart();
                }

                GUILayout.Space(Screen.width / 3);
                
            }

            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
    }
}
