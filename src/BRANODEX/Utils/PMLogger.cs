using UnityEngine;

public enum PMLogLevel {LOW, HIGH, HIGHEST}

namespace BRANODEX.Utils {
	public static class PMLogger
	{
		public static bool DEBUG = false;

		public static PMLogLevel LogLevel { get; set; }

		public static void Log(string message) {
			Debug.Log(message);
		}

		public static void Log(string message, object context) {
			Debug.Log(message, context as Object);
		}

		public static void Log(string message, PMLogLevel level, object context) {
			if (level >= LogLevel)
				Debug.Log(message, context as Object);
		}

		public static void LogWarning(string message) {
			Debug.LogWarning(message);
		}

		public static void LogWarning(string message, object context) {
			Debug.LogWarning(message, context as Object);
		}
	}
}
