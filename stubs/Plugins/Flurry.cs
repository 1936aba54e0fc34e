// Stand-in for the Flurry analytics plug-in: it prints what the game gives it and calls no service.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public enum LogLevel { All }

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		LogLevel logLevel;

		public void SetLogLevel(LogLevel level)
		{
			logLevel = level;
			Debug.Log("Flurry: log level " + level);
		}

		public void StartSession(string iosApiKey, string androidApiKey)
		{
			Debug.Log("Flurry: session started (log level " + logLevel + ")");
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Debug.Log("Flurry: event " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
