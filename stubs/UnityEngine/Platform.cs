// Stand-in for the Unity engine's bridges to the device (UnityEngine, UnityEngine.SocialPlatforms): Social forwards
// to the active platform; AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity is the activity
// stand-in (stubs/Android), whose answers reach the named GameObject's SendMessage on the next frame.
using System;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}

	public class AndroidJavaObject
	{
		internal object target;

		public void Call(string methodName, params object[] args)
		{
			var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			if (m == null) throw new MissingMethodException(target.GetType().Name, methodName);
			m.Invoke(target, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)new AndroidJavaObject { target = Android.UnityPlayerActivity.current };
			throw new MissingFieldException(className, fieldName);
		}

		// What the activity's UnitySendMessage does: the named object receives the call on the next frame.
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			Engine.NextFrame(() => GameObject.Find(gameObjectName)?.SendMessage(methodName, message));
		}
	}
}
