/*
 * Puts platform services behind one persistent MonoBehaviour: Unity Ads rewarded video, in-app
 * purchases, the game service's achievements and leaderboards, local notifications, sharing and
 * store links. Awake keeps the first instance in Singleton and destroys the component of any later
 * instance. Start registers the plugin callbacks once per process through the static pluginInited
 * flag, initialises ads and schedules SignIn after three seconds. Each purchase method subscribes
 * OnPurchaseFlowFinishedAction before it calls Purchase; the handler unsubscribes itself and then
 * credits gold or the no-ads item through PrefabController.
 */
using UnityEngine;
using System;
using UnionAssets.FLE;
using UM;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class SocialController : MonoBehaviour {

	public static SocialController Singleton;

	public Texture2D Texture2DForSharing;

	public Text TextViewNoAdsCost;
	public Text TextViewSmallPackCost;
	public Text TextViewMiddlePackCost;
	public Text TextViewBigPackCost;

	/// <summary>
	/// AllReadyLogOn is set by OnPlayerConnected and cleared by OnPlayerDisconnected, and SignIn
	/// also clears it when there is no connection.
	/// </summary>
	private bool AllReadyLogOn;
	private float LastTimeForLogin;

	public static readonly string IniGp = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	/// <summary>
	/// Because this field is static, it outlives scene loads and extra instances, so
	/// preinitUltimatePlugin runs once while it stays true and the static plugin events get no
	/// duplicate handlers.
	/// </summary>
	private static bool pluginInited = false;
	

	/// <summary>
	/// The first instance wins. A later one destroys only this component, not its GameObject, and
	/// returns before DontDestroyOnLoad, so only the surviving object is kept across scene loads.
	/// </summary>
	public void Awake(){
		if (Singleton == null) {
						Singleton = this;
		} else {
						if(!Singleton.Equals(this)){
							Destroy (this);
							return;
						}
		}

		DontDestroyOnLoad (this);
	}

	/// <summary>
	/// Returns true only when the rewarded zone was ready and Show was started. onResult later gets
	/// true only for ShowResult.Finished, so skipped or failed views pass false. When the zone is
	/// not ready, the method returns false after a popup whose text depends on InternetController's
	/// connectivity check.
	/// </summary>
	public bool ShowUnity3DAds(Action<bool> onResult = null){
		if (UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone")) {
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions {
				resultCallback = result => {
					if (onResult != null) {
						onResult(result == UnityEngine.Advertisements.ShowResult.Finished);
					}
				}
			});
			return true;
		}else{
			if (InternetController.Initiates.InternetConnetionAvaliable()) {
				PushNotification("Loading...","Загрузка...");
			}else{
				PushNotification("Please check your Internet connection","Проверьте интернет соединение.");
			}
		}
		return false;
	}


	[Header("Unity intersitial")]
	public float TimeForIntersitial=30f;
	/// <summary>
	/// The field is public for other scripts but hidden in the inspector; in this class only
	/// ReadyForIntersitital sets it.
	/// </summary>
	[HideInInspector]
	public bool _rdyForIntersitial = true;


	private void ReadyForIntersitital(){
		_rdyForIntersitial = true;
	}

	private int _bannerID = -1;


	/// <summary>
	/// Every pending local notification is cancelled first, so a repeat call replaces the schedule
	/// instead of adding a second set. Five reminders are then queued, in Russian or English by
	/// system language, with 2, 5, 7, 14 and 28 as the last argument.
	/// </summary>
	public void PushNotifier(){
		SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications ();

		if(Application.systemLanguage.Equals(SystemLanguage.Russian)){
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Волшебник!", "Зима близко...", 2);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Волшебник!", "Армия Тьмы наступает!",5);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Волшебник!", "Сражайся! И пусть боги помогут тебе!",7);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Волшебник!", "Зло пришло на эти земли.",14);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Волшебник!", "Вот и настали темные времена", 28);
		}else{
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Wizzard!", "The winter is coming...", 2);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Wizzard!", "The Army of Darkness is coming!",5);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Wizzard!", "Fight! May Gods help you!",7);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Wizzard!", "The evil has swollowed these lands", 14);
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification ("Wizzard!", "The dark time has come", 28);
		}
		
		
	}

	/// <summary>
	/// Any system language other than Russian gets the English title and message;
	/// Texture2DForSharing, as assigned in the inspector, is sent as the image.
	/// </summary>
	public void Share() {
		string titleEnglish 	= "Wizzard";
		string mesageEnglish 	= "https://share.example/en Smash enemies and rescue the kingdom from Darkness!";
		string titleRussian 	= "Волшебник";
		string mesageRussian	= "https://share.example/ru Smash enemies and rescue the kingdom from Darkness!";
		
		if (Application.systemLanguage.Equals(SystemLanguage.Russian)) {
			UM_ShareUtility.ShareMedia (titleRussian, mesageRussian, Texture2DForSharing);
		}else{
			UM_ShareUtility.ShareMedia (titleEnglish, mesageEnglish, Texture2DForSharing);
		}
		
	}

	public void Rate(){

		// The store address is built from CONSTANTS.PACKAGE_ID.
		Application.OpenURL ("market://details?id=" + CONSTANTS.PACKAGE_ID);
	}

	public void MoreApps(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	/// <summary>
	/// Unlike the gold pack methods, this leaves bayingItem unchanged; the handler decides by
	/// result.product.id either way.
	/// </summary>
	public void NoAdsInApp() {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (CONSTANTS.INAPP_NOADS_ID);
	}

	/// <summary>
	/// Products are matched here by AndroidId, whereas OnPurchaseFlowFinishedAction matches by
	/// product.id. The four checks are separate ifs, so a product that matches none leaves every
	/// label as it was. All four Text fields must be assigned for a matching product to set its
	/// label.
	/// </summary>
	public void GetProductCosts(){
		Debug.Log ("INAP INITED: " + SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited);
		foreach (UM_InAppProduct product in SA_Singleton<UM_InAppPurchaseManager>.instance.InAppProducts) {
			Debug.Log ("Id: " + product.id);
			Debug.Log ("IsConsumable: " + product.IsConsumable);
			Debug.Log ("Title: " + product.Title);
			Debug.Log ("Description: " + product.Description);
			Debug.Log ("Price: " + product.LocalizedPrice);
			
			if(product.AndroidId.Equals(CONSTANTS.INAPP_GOLDPACK_SMALL)){
				TextViewSmallPackCost.text = product.LocalizedPrice;
			}
			if(product.AndroidId.Equals(CONSTANTS.INAPP_GOLDPACK_MIDDLE)){
				TextViewMiddlePackCost.text = product.LocalizedPrice;
			}
			if(product.AndroidId.Equals(CONSTANTS.INAPP_GOLDPACK_BIG)){
				TextViewBigPackCost.text = product.LocalizedPrice;
			}
			if(product.AndroidId.Equals(CONSTANTS.INAPP_NOADS_ID)){
				TextViewNoAdsCost.text = product.LocalizedPrice;
			}
		}
	}

	public void RestorePurchases(){
		SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases ();
	}

	/// <summary>
	/// Records the last gold pack requested; OnPurchaseFlowFinishedAction credits by
	/// result.product.id, not by this field.
	/// </summary>
	private string bayingItem = "NONE";

	/// <summary>
	/// The handler is attached before Purchase so that it is in place when the flow finishes, and
	/// it removes itself after one result.
	/// </summary>
	public void BaySmallGoldPack() {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (CONSTANTS.INAPP_GOLDPACK_SMALL);
		bayingItem = CONSTANTS.INAPP_GOLDPACK_SMALL;
	}
	
	public void BayMiddleGoldPack() {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (CONSTANTS.INAPP_GOLDPACK_MIDDLE);
		bayingItem = CONSTANTS.INAPP_GOLDPACK_MIDDLE;
	}
	
	public void BayBigGoldPack() {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (CONSTANTS.INAPP_GOLDPACK_BIG);
		bayingItem = CONSTANTS.INAPP_GOLDPACK_BIG;
	}

	private float SmallPackCost = 1f;
	private float MiddlePackCost = 2f;
	private float BigPackCost = 3f;
	private float NoAdsCost = 1f;

	/// <summary>
	/// Uses the same readiness check and fallback popups as ShowUnity3DAds, but the reward is
	/// fixed: 500 mana through PrefabController.IncrementCurrentMana, and only when the view
	/// reaches ShowResult.Finished.
	/// </summary>
	public void ViewAdsForMana(){
		
			if (UnityEngine.Advertisements.Advertisement.isReady("rewardedVideoZone")) {
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions {
				resultCallback = result => {
					if (result == UnityEngine.Advertisements.ShowResult.Finished) {
						PrefabController.IncrementCurrentMana(500);
					}
				}
			});
			}else{
				if (InternetController.Initiates.InternetConnetionAvaliable()) {
					PushNotification("Loading...","Загрузка...");
				}else{
					PushNotification("Please check your Internet connection","Проверьте интернет соединение.");
				}
			}
	}

	
	
	/// <summary>
	/// The handler unsubscribes first, so each subscription added by a purchase method serves one
	/// result. It then credits by product id: small pack 1000, middle 3000, big 10000 gold, and
	/// no-ads sets the item flag. A failure is only logged.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		if (result.isSuccess) {
			Debug.Log ("Product " + result.product.id + " purchase Success");
			
			if (result.product.id.Equals(CONSTANTS.INAPP_GOLDPACK_SMALL)) {
				PrefabController.AddGoldToBank(1000);
			}
			if (result.product.id.Equals(CONSTANTS.INAPP_GOLDPACK_MIDDLE)) {
				PrefabController.AddGoldToBank(3000);
			}
			if (result.product.id.Equals(CONSTANTS.INAPP_GOLDPACK_BIG)) {
				PrefabController.AddGoldToBank(10000);
			}
			if (result.product.id.Equals(CONSTANTS.INAPP_NOADS_ID)) {
				PrefabController.SetNoAdsItem(true);
			}
		} else {
			Debug.Log ("Product " + result.product.id + " purchase Failed");
		}
	}

	/// <summary>
	/// Removes itself on the first billing result and only logs it.
	/// </summary>
	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
	
		if (result.isSuccess) {
			Debug.Log ("Billing Connected");
		} else {
			Debug.Log("Billing Failed to connect");
		}
		
	}
	

	public void ComingSoon(){
		PushNotification ("Coming soon","Скоро");
	}


	/// <summary>
	/// textRus defaults to empty and then falls back to textEng, so one-argument calls show the
	/// English text to Russian users too; the popup title is always empty.
	/// </summary>
	public void PushNotification(string textEng,string textRus = ""){
		if (String.IsNullOrEmpty (textRus)) {
			textRus = textEng;
		}

		if (Application.systemLanguage.Equals (SystemLanguage.Russian)) {
			SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup (string.Empty, textRus);
		}else{
			SA_Singleton<UM_NotificationController>.instance.ShowNotificationPoup (string.Empty, textEng);
		}
	}

	/// <summary>
	/// Each connection also submits the last completed level to the score leaderboard.
	/// </summary>
	private void OnPlayerConnected() {
		Debug.Log("Player Connected");
		AllReadyLogOn = true;
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(CONSTANTS.LEADERBOARD_SCORE_ID, PrefabController.GetLastLevelCompleate());
	}
	
	/// <summary>
	/// Returns without connecting when offline (clearing AllReadyLogOn) or when the service already
	/// reports CONNECTED. Otherwise it records the time and calls Connect, and success later
	/// arrives through OnPlayerConnected.
	/// </summary>
	public void SignIn(){
		Debug.Log ("Try to SignIn");
		if (! InternetController.Initiates.InternetConnetionAvaliable ()) {
			AllReadyLogOn = false;
			return;
		}
		Debug.Log ("Connection state " + SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate);
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			return;
		}
		
		LastTimeForLogin = Time.time;
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}
	
	/// <summary>
	/// Disconnects only when AllReadyLogOn is true; OnPlayerDisconnected clears the flag later.
	/// </summary>
	public void SignOut(){
		if(AllReadyLogOn){
			SA_Singleton<UM_GameServiceManager>.instance.Disconnect();
		}
		
	}

	private void OnPlayerDisconnected() {
		AllReadyLogOn = false;
		Debug.Log("Player Disconnected");
	}

	//Reports

	public void Report10Levels(){
		ReportAchivmentProgress (CONSTANTS.Achivment10Levels, 100);
	}

	/// <summary>
	/// Of the Report methods, only this one calls SignIn before reporting.
	/// </summary>
	public void ReportFirstFail(){
		SignIn ();
		ReportAchivmentProgress (CONSTANTS.AchivmentFirstFail, 100);
	}

	public void Report20Levels(){
		ReportAchivmentProgress (CONSTANTS.Achivment20Levels, 100);
	}
	
	public void Report30Levels(){
		ReportAchivmentProgress (CONSTANTS.Achivment30Levels, 100);
	}
	
	public void Report40Levels(){
		ReportAchivmentProgress (CONSTANTS.Achivment40Levels, 100);
	}

	public void UnlockAchivment(string achivmentId){
		SA_Singleton<UM_GameServiceManager>.instance.UnlockAchievement(achivmentId);
	}

	public void IncrementalAchivment(string achivment,int count){
		SA_Singleton<UM_GameServiceManager>.instance.IncrementAchievement (achivment, count);
	}

	/// <summary>
	/// Forwards percent to IncrementAchievement; every caller in this class passes 100.
	/// </summary>
	public void ReportAchivmentProgress(string achivment,float percent){
		Debug.Log ("ReportAchivmentProgress(" + achivment + "," + percent + ") | OnFunction");
		SA_Singleton<UM_GameServiceManager>.instance.IncrementAchievement (achivment, percent);
	}

	public void ShowAchivments(){
		if (!AllReadyLogOn) {
			SignIn();
		}
		// The thresholds nest. With 25 as the last completed level, the checks > 9 and > 19 pass
		// but > 29 fails, so the 10- and 20-level achievements are reported and the 30- and
		// 40-level ones are not. The UI opens whether or not SignIn connected.
		if (PrefabController.GetLastLevelCompleate () > 9) {
			Singleton.ReportAchivmentProgress (CONSTANTS.Achivment10Levels, 100);

						if (PrefabController.GetLastLevelCompleate () > 19) {
								Singleton.ReportAchivmentProgress (CONSTANTS.Achivment20Levels, 100);
						
										if (PrefabController.GetLastLevelCompleate () > 29) {
												Singleton.ReportAchivmentProgress (CONSTANTS.Achivment30Levels, 100);
										
														if (PrefabController.GetLastLevelCompleate () > 39) {
																Singleton.ReportAchivmentProgress (CONSTANTS.Achivment40Levels, 100);
														}
												}
								}
				}
		SA_Singleton<UM_GameServiceManager>.instance.ShowAchievementsUI();
	}

	public void ReportLastLevelCompleate(){
		ReportScore (PrefabController.GetLastLevelCompleate ());
	}

	public void ReportScore(int score=0){
		ReportLeaderboardScore (CONSTANTS.LEADERBOARD_SCORE_ID, score);
	}

	public void ReportLeaderboardScore(string leaderboardId,int score){
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(leaderboardId, score);
	}

	public void ShowLeaderboardScore(){
		// SignIn is started when the service is not connected, but the leaderboard opens at once
		// without waiting for the connection result.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
			SignIn();
		}
		if(SA_Singleton<UM_GameServiceManager>.instance == null){
			Debug.Log("All bad...");
		}
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(CONSTANTS.LEADERBOARD_SCORE_ID);
	}

	public void LeaderboardGold(){
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
						SignIn();
				}
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(CONSTANTS.LEADERBOARD_GOLD_ID);
	}

	public void Leaderboard(string leaderboardId){
		// Both branches open the same leaderboard; the disconnected branch calls Connect directly
		// and skips SignIn's offline check.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
						
			SA_Singleton<UM_GameServiceManager>.instance.Connect();
			SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderboardId);
				}else{
						SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(leaderboardId);
				}
	}

	public void ShowLeaderBoardsUI(){
		if (!AllReadyLogOn) {
						SignIn();
				}
		// Scores are submitted only when already connected: the last completed level goes to the
		// score board and the bank's gold to the gold board, and then all leaderboards are shown.
		if (SA_Singleton<UM_GameServiceManager>.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {

						SA_Singleton<UM_GameServiceManager>.instance.Connect();
						SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
				} else {
			
				
			ReportLeaderboardScore(CONSTANTS.LEADERBOARD_SCORE_ID,PrefabController.GetLastLevelCompleate());
			ReportLeaderboardScore(CONSTANTS.LEADERBOARD_GOLD_ID,PrefabController.GetGoldFromBank());
			
						SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI ();
				}
	}

	// Use this for initialization
	void Start () {

		Debug.Log("Im alive!");
		LastTimeForLogin = Time.time;

		if (!pluginInited) {
			preinitUltimatePlugin ();
			pluginInited = true;
		}

		// Ads are always initialised with the Android Unity Ads id and test mode off.
		UnityEngine.Advertisements.Advertisement.Initialize(CONSTANTS.UNITY_VIDEO_ADS_ID_ANDROID, false);
		
		// Invoke finds SignIn by name, so renaming that method breaks this delayed call.
		Invoke ("SignIn", 3f);

	}

	/// <summary>
	/// Hooks the static connect and disconnect events, then starts billing Init and hooks its
	/// connection result.
	/// </summary>
	private void preinitUltimatePlugin(){
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		
		Debug.Log ("INIT BILLING");
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
	}
}
