using UnityEngine;

using System;
using System.Diagnostics;

using System.Linq;


using Analytics;

/// <summary>
/// Starts a Flurry session on Awake and provides editor-only assert helpers.
/// </summary>
public class TestScript : MonoBehaviour
{

	[HeaderAttribute("Flurry Settings")]
	[SerializeField] private string _iosApiKey = string.Empty;
	[SerializeField] private string _androidApiKey = string.Empty;
	
	
	void Awake()
    {
        var flurry = MonoSingleton<Flurry>.Instance as IAnalytics;
        flurry.SetLogLevel(Analytics.LogLevel.All);
        // Start a new session with our Flurry API keys
        flurry.StartSession(_iosApiKey, _androidApiKey);
	}
	
	bool Button(string label, int index)
    {
        var width = Screen.width * 0.7f;
        var height = Screen.height * 0.10f;
        // Buttons are 70% of screen width, centered, stacked at 110% of their height per index.
        Rect r = new Rect(Screen.width * 0.5f - width * 0.5f, height * index * 1.1f, width, height);
        return GUI.Button(r,label);
    }
	
	#region Asserts

    /// <summary>
    /// An assertion in this class will only be evaluated by the compiler if UNITY_EDITOR is defined.
    /// Compilation symbols are set in Unity's PlayerSettings, under Other Settings.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void Assert(bool condition, string message, UnityEngine.Object context)
    {
        if (condition)
        {
            return;
        }

        UnityEngine.Debug.LogError(message, context);
    }

    /// <summary>
    /// An assertion in this class will only be evaluated by the compiler if UNITY_EDITOR is defined.
    /// Compilation symbols are set in Unity's PlayerSettings, under Other Settings.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void AssertNotNull(object target, string message, UnityEngine.Object context)
    {
       
    }

    #endregion
}
