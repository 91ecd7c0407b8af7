// Stand-in for the app's Android activity (its Java side: billing, ads, vibration, share). Billing always answers
// unpaid and sends no prices; rewarded ads finish; a native ad fills only when STANDIN_AD holds its six
// '$'-separated fields, else the fail callback where there is one; share answers ShareAchievement; InitInApp also
// sends Whaff; vibration, ad clicks and AdChoices print.
using System;
using UnityEngine;

namespace Android
{
	public class UnityPlayerActivity
	{
		public static readonly UnityPlayerActivity current = new UnityPlayerActivity();
		const string Receiver = "AndroidPluginManager";

		static void Send(string method, string message = "") => AndroidJavaClass.UnitySendMessage(Receiver, method, message);
		static void Print(string what) => Debug.Log("[activity] " + what);

		static string Ad()
		{
			var ad = Environment.GetEnvironmentVariable("STANDIN_AD");
			return ad != null && ad.Split('$').Length >= 6 ? ad : null;
		}

		static void NativeAd(string name, string loaded, string failed)
		{
			var ad = Ad();
			Print(name + (ad == null ? ": no ad" : ": ad loaded"));
			if (ad != null) Send(loaded, ad);
			else if (failed != null) Send(failed, "no fill");
		}

		public void CallAndroid_InitInApp(string msg)
		{
			Print("billing ready, no prices");
			Send("CallUnity_Whaff");
		}

		public void CallAndroid_Purchase(string inappID)
		{
			Print("purchase " + inappID + ": not paid");
			Send("CallUnity_PurchaseSuccess", "-1");
		}

		public void CallAndroid_Free_AD(string msg) { Print("rewarded ad finished"); Send("CallUnity_RewordOK"); }
		public void CallAndroid_Free_Continue_AD(string msg) { Print("rewarded ad finished"); Send("CallUnity_ContinueAdOK"); }
		public void CallAndroid_Free_Game_AD(string msg) { Print("rewarded ad finished"); Send("CallUnity_GameAdOK"); }

		public void CallAndroid_facebookAdCall(string type) => NativeAd("list ad", "CallUnity_FaceBookAd", null);
		public void CallAndroid_facebookGameAdCall(string type) => NativeAd("game ad", "CallUnity_FaceBookGameAd", "CallUnity_FaceBookGameAdFail");
		public void CallAndroid_facebookEndAdCall(string type) => NativeAd("end ad", "CallUnity_FaceBookEndAD", "CallUnity_FaceBookEndAdFail");
		public void CallAndroid_facebookHomeAdCall(string type) => NativeAd("home ad", "CallUnity_FaceBookHomeAD", null);

		public void CallAndroid_facebookAdClick(string str) => Print("list ad clicked");
		public void CallAndroid_facebookGameAdClick(string str) => Print("game ad clicked");
		public void CallAndroid_facebookEndAdClick(string str) => Print("end ad clicked");
		public void CallAndroid_facebookHomeAdClick(string str) => Print("home ad clicked");
		public void CallAndroid_AdChoice(string str) => Print("AdChoices " + str);
		public void CallAndroid_Vibration(string str) => Print("vibrate");

		public void CallAndroid_Share(string message)
		{
			Print("share: " + message);
			Send("CallUnity_ShareAchievement", "shared");
		}
	}
}
