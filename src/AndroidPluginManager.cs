/*
 * Bridges the Unity game and the hosting Android activity in both directions. Awake looks up the
 * running activity through UnityPlayer, and each CallAndroid_ method forwards one string to the
 * Java method of the same name on it, covering purchases, ads, vibration and sharing. The
 * CallUnity_ methods each take one string, the shape Unity's message-by-name calls use, and route
 * the event to the inspector-assigned SongList, GameManager or MainManager, several of them by
 * starting a coroutine there. Those three references must be set before any event arrives.
 */
using UnityEngine;

public class AndroidPluginManager : MonoBehaviour {

	/// <summary>
	/// Set only in Awake; every CallAndroid_ method dereferences it, so none of them may run before
	/// Awake.
	/// </summary>
	AndroidJavaObject curActivity;

	AndroidJavaClass firstPluginJc;
	
	/// <summary>
	/// Private and never assigned, so it keeps its default false and Awake always does the lookup.
	/// </summary>
	bool ignoreAdClass;
	public SongList songList;
	public GameManager gameManager;
	public MainManager mainManager;
	
	void Awake() {
		if (!ignoreAdClass) {
			// currentActivity is UnityPlayer's static field holding the activity that hosts the
			// player; this Java lookup only works in an Android build.
			AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			curActivity = player.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}
	
	public void CallAndroid_InitInApp(string strMsg) {
		curActivity.Call ("CallAndroid_InitInApp", strMsg);
	}
	
	public void CallAndroid_Purchase(string inappID) {
		curActivity.Call ("CallAndroid_Purchase", inappID);
	}
	public void CallAndroid_Free_AD(string strMsg) {
		curActivity.Call ("CallAndroid_Free_AD", strMsg);
	}

	public void CallAndroid_facebookAdCall(string type){
		curActivity.Call ("CallAndroid_facebookAdCall", type);
	}
	public void CallAndroid_facebookGameAdCall(string type){
		curActivity.Call ("CallAndroid_facebookGameAdCall", type);
	}
	public void CallAndroid_facebookEndAdCall(string type){
		curActivity.Call ("CallAndroid_facebookEndAdCall", type);
	}
	public void CallAndroid_facebookHomeAdCall(string type){
		curActivity.Call ("CallAndroid_facebookHomeAdCall", type);
	}
	
	public void CallAndroid_facebookAdClick(string str){
		curActivity.Call ("CallAndroid_facebookAdClick", str);	
	}
	public void CallAndroid_facebookGameAdClick(string str){
		curActivity.Call ("CallAndroid_facebookGameAdClick", str);	
	}
	public void CallAndroid_facebookEndAdClick(string str){
		curActivity.Call ("CallAndroid_facebookEndAdClick", str);	
	}
	public void CallAndroid_facebookHomeAdClick(string str){
		curActivity.Call ("CallAndroid_facebookHomeAdClick", str);	
	}

	public void CallAndroid_AdChoice(string str){
		curActivity.Call ("CallAndroid_AdChoice", str);	
	}
	
	public void CallAndroid_Vibration(string str){ 
		curActivity.Call ("CallAndroid_Vibration", str);	
	}
	
	public void CallAndroid_Free_Continue_AD(string str){
		curActivity.Call ("CallAndroid_Free_Continue_AD", str);
	}
	
	public void CallAndroid_Free_Game_AD(string str){
		curActivity.Call ("CallAndroid_Free_Game_AD", str);
	}
	
	public void CallAndroid_Share(string message) {
		curActivity.Call ("CallAndroid_Share", message);
	}
	
	protected void CallUnity_SetPriceInfo(string priceInfo) {
		DataUtil.SetInAppPrice(priceInfo);
	}
	
	void CallUnity_PurchaseSuccess(string type) {
		songList.InAppSuccess(type);
	}

	/// <summary>
	/// The string argument is ignored here and in the other handlers taking strLog, error or meg;
	/// only the arrival of the event matters.
	/// </summary>
	protected void CallUnity_RewordOK(string strLog) {
		songList.RewordRuby();
	}
	
	protected void CallUnity_ContinueAdOK(string strLog) {
		gameManager.gameUIManager.FreeContinueOk();
	}
	
	protected void CallUnity_GameAdOK(string strLog) {
		gameManager.gameUIManager.FreeGameSceneOk();
	}
	
	protected void CallUnity_FaceBookAd(string unityArg) {
		songList.FackbookAd(unityArg);
	}
	
	/// <summary>
	/// Started on gameUIManager rather than on this component, so the coroutine's lifetime follows
	/// that object.
	/// </summary>
	protected void CallUnity_FaceBookGameAd(string unityArg) {
		gameManager.gameUIManager.StartCoroutine(gameManager.gameUIManager.FacebookGameAd(unityArg));
	}
    protected void CallUnity_FaceBookEndAD(string unityArg) {
        mainManager.StartCoroutine(mainManager.FacebookGameAd(unityArg));
    }
    protected void CallUnity_FaceBookHomeAD(string unityArg) {
        mainManager.StartCoroutine(mainManager.FacebookGameAd2(unityArg));
    }
	
	protected void CallUnity_FaceBookEndAdFail(string error) {
		mainManager.FacebookFail();
	}
	
	protected void CallUnity_FaceBookGameAdFail(string error) {
		gameManager.gameUIManager.FacebookFail();
	}
	
	protected void CallUnity_ShareAchievement(string meg) {
		gameManager.gameUIManager.ShareAchievement();
	}
	
	protected void CallUnity_Whaff(string unityArg) {
		mainManager.Whaff();
	}
}
