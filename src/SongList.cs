/*
 * Drives a song-selection screen: it loads music and level records from the game data store, feeds
 * them to an EnhancedScroller as rows, and spends the player's gold and rubies on songs,
 * instruments and gold packs. Start fills allKeys and dataList from the "Music" schema, then
 * scroller.ReloadData pulls rows through GetNumberOfCells, GetCellViewSize and GetCellView. A
 * row's play button goes to StartPopClick, which buys the song, refuses it on level, or opens the
 * start popup, whose button records the chosen key and row through GameStart. When an ad arrives,
 * FackbookAd or AddADRow inserts a placeholder key after the selected row in both lists, and
 * isAdView makes the size and cell lookups treat that row differently. Balances live in DataUtil,
 * and each purchase path rewrites RubyText and GoldText after changing them.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedScrollerDemos.SuperSimpleDemo;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class SongList : MonoBehaviour, IEnhancedScrollerDelegate {

	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;

	/// <summary>
	/// Set only by StartPopClick when the start popup opens; RankingClick reads its RANK_KEY, so it
	/// holds nothing until a play button has opened that popup.
	/// </summary>
	private GDEMusicData selectMusicData;

	//팝업 캔버스
	public Canvas m_canvas;

	//팝업들
	public GameObject StartGamePopup;
	public GameObject ShopPopup;
	public GameObject GoldPopup;
	public GameObject RubyPopup;
	public GameObject OneButtonPopup;

	//데이터 키
	List<string> allKeys;
	List<string> allKeysTemp;
	/// <summary>
	/// Kept parallel to allKeys: both get the same ad placeholder at the same index, so key lookup
	/// and data lookup by row index stay aligned.
	/// </summary>
	List<string> dataList;

	//레벨 데이터 키
	List<string> allKeysLevel;
	List<string> dataLevelList;

	//상점 버튼
	public GameObject[] ShopBuyButton;

	//루비 골드 텍스트
	public Text RubyText;
	public Text GoldText;

	//상점 이팩트 효과 들
	public GameObject instrumentButton;
	public GameObject modeButton;

	//인앱결제
	public AndroidPluginManager apm;
	public string[] MarketPrice;

	//인앱 갸격들
	public Text[] priceLabel;

	/// <summary>
	/// Once set it is never cleared in this class; the guard in FackbookAd and AddADRow uses it so
	/// at most one ad row is inserted.
	/// </summary>
	private bool isAdView = false;
	/// <summary>
	/// Raw ad payload that FacebookADSetting splits on '$'; positions 0, 2 and 3 fill labels and
	/// position 5 is loaded as a texture URL.
	/// </summary>
	private string FacebookAdArg;

	//레벨
	public Text LevelText;
	public Text LevelPercentText;
	public Transform LevelBar;

	//tween
	public EnhancedScroller.TweenType vScrollerTweenType;

	//백버튼
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) ){

			// Every open popup is closed on the same key press; only when none was open does the
			// key leave the scene.
			bool isPopupExit = false;

			if(StartGamePopup.activeSelf){
				StartGamePopup.GetComponent<Popup>().Close2();
				isPopupExit = true;
			}
			if(ShopPopup.activeSelf){
				ShopPopup.GetComponent<Popup>().Close2();
				isPopupExit = true;
			}
			if(GoldPopup.activeSelf){
				GoldPopup.GetComponent<Popup>().Close2();
				isPopupExit = true;
			}
			if(RubyPopup.activeSelf){
				RubyPopup.GetComponent<Popup>().Close2();
				isPopupExit = true;
			}
			if(OneButtonPopup.activeSelf){
				OneButtonPopup.GetComponent<Popup>().Close2();
				isPopupExit = true;
			}

			if(!isPopupExit){
				SceneTransition scene = new SceneTransition();
				scene.scene = "HomeScenePortrait";
				scene.duration = 3;
				// Colour channels are written as 0–255 values divided by 255, giving the 0–1 range
				// a Vector4 colour expects.
				scene.color = new Vector4( 61.0F / 255.0F, 192.0F / 255.0F, 222.0F / 255.0F, 1.0F);
				scene.PerformTransition();
			}
		 }
	}

	void Awake() {
		
		scroller.ClearAll();

		allKeys = new List<string>();
		allKeysTemp = new List<string>();
		dataList = new List<string>();

		// The ad request goes out at scene load; the ad row itself is added only later, by
		// FackbookAd or AddADRow.
		apm.CallAndroid_facebookAdCall("1");

		// Registers this instance with the GooglePlayGame singleton.
		GooglePlayGame.Instance.SetSongList(this);
	}

	void Start(){
		SetPriceInApp();

		DataUtil.SetInstrument(true, 0);

		// The delegate must be set before ReloadData, which calls back into GetNumberOfCells,
		// GetCellViewSize and GetCellView.
		scroller.Delegate = this;

		//music data
		GDEDataManager.Init("gde_data_enc");
		GDEDataManager.GetAllDataKeysBySchema("Music", out allKeysTemp);
		// allKeys and dataList are built as new lists from the schema keys, so ad-row inserts
		// change neither allKeysTemp nor each other's storage.
		allKeys = new List<string>(allKeysTemp); 
		dataList = new List<string>(allKeys); 

		//level data
		GDEDataManager.Init("gde_data_enc");
		GDEDataManager.GetAllDataKeysBySchema("Level", out allKeysLevel);
		dataLevelList = new List<string>(allKeysLevel); 

		LevelSetting();

		scroller.ReloadData();
		// Scrolls to the row that GameStart saved, so returning to this screen shows the last
		// chosen song.
		scroller.JumpToDataIndex ( DataUtil.GetSelectSongRow (), 0, 0f, false, vScrollerTweenType, 0f);
		RubyText.text = DataUtil.GetRuby().ToString();
		GoldText.text = DataUtil.GetGold().ToString();
	}

	private void LevelSetting(){
		// Level records are scanned in key order and the first whose EXP is at least the player's
		// experience sets the level, so the list order decides the result; if none qualifies,
		// level, labels and bar stay as they were.
		for(int i = 0; i < dataLevelList.Count; i++){
			GDELevelData levelData;
			if(!GDEDataManager.DataDictionary.TryGetCustom(dataLevelList[i], out levelData))
			{
				Debug.LogError("Error reading tunic data!");
			}
			
			if(DataUtil.GetExp() <= levelData.EXP){
				DataUtil.SetLevel(levelData.LEVEL);				
				LevelText.text = "LV " + levelData.LEVEL.ToString();


				// Progress within the level as a percentage. Example: EXP 300, RANGE 200, player
				// exp 250 gives 100 - (50 * 100) / 200 = 75, so the label reads "75 %" and the bar
				// is scaled to 0.75 width.
				float LevelBarWidth = (100 - (((levelData.EXP - DataUtil.GetExp()) * 100) / levelData.RANGE));
								
				LevelPercentText.text = string.Format ("{0} %",((int)LevelBarWidth).ToString ());
				LevelBar.localScale = new Vector3( LevelBarWidth / 100, 1 , 1);

				//업적
				if(DataUtil.GetLevel() >= 5){
					GooglePlayGame.Instance.unAchievement ("ACHIEVEMENT_ID_LEVEL_5");
				}
				if(DataUtil.GetLevel() >= 10){
					GooglePlayGame.Instance.unAchievement ("ACHIEVEMENT_ID_LEVEL_10");
				}
				if(DataUtil.GetLevel() >= 30){
					GooglePlayGame.Instance.unAchievement ("ACHIEVEMENT_ID_LEVEL_30");
				}


				break;
			}

		}
	}
	//인앱 가격 불러오기
	public void SetPriceInApp(){

		// Prices arrive as one '|'-separated string; the i-th piece goes to priceLabel[i], so the
		// piece count must not exceed the labels and their order must match.
		MarketPrice = DataUtil.GetInAppPrice().Split('|');

		for(int i = 0; i < MarketPrice.Length; i++){
			if(MarketPrice != null){

				priceLabel [i].text = MarketPrice[i];
				
			}else{
				priceLabel [i].text = "-";
			}
		}
	}

	// 인앱 구매 버튼
	public void InAppPurchaseButton(string inAppID){
		apm.CallAndroid_Purchase (inAppID);
	}

	// 인앱 구매 성공 
	public void InAppSuccess(string type){


		// The product type picks the ruby amount, e.g. "ruby3" adds 75; an unrecognised type adds
		// 0 but is still reported as success unless it is exactly "-1".
		int rubyCount = 0;

		if(type == "ruby1"){
			rubyCount = 11;
		}else if (type == "ruby2"){
			rubyCount = 40;
		}else if (type == "ruby3"){
			rubyCount = 75;
		}else if (type == "ruby4"){
			rubyCount = 180;
		}else if (type == "ruby5"){
			rubyCount = 400;
		}else{
			rubyCount = 0;
		}

		// The ruby shop closes first, so the result popup opens on its own.
		RubyPopup.GetComponent<Popup>().Close2();
		if (type.Equals("-1")) {
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("miss");
			OneButtonPopClick ("Fail.");
		} else {
			DataUtil.SetRuby (DataUtil.GetRuby () + rubyCount);
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("continue");
			RubyText.text = DataUtil.GetRuby ().ToString ();
			GoldText.text = DataUtil.GetGold ().ToString ();
			OneButtonPopClick ("Success.");

		}
			
	}

	//row당
	public int GetNumberOfCells(EnhancedScroller scroller){

		// The count includes the ad placeholder once it has been inserted.
		return dataList.Count;
	}

	//row당 크기
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex){ 

		// The ad row sits directly after the selected song's row and is twice the normal 320
		// height.
		if (DataUtil.GetSelectSongRow () + 1 == dataIndex && isAdView) {
			return 640f;

		} else {
			return 320f;
		}
	}

	//셋팅
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex){ 
		// Cell views are recycled by the scroller, so each branch sets both children's active
		// state, every label and the button binding again.
		CellView cellView = scroller.GetCellView (cellViewPrefab) as CellView;

		if (DataUtil.GetSelectSongRow () + 1 == cellIndex && isAdView) {

			cellView.transform.GetChild (0).gameObject.SetActive(false);
			cellView.transform.GetChild (1).gameObject.SetActive(true);
			StartCoroutine (FacebookADSetting (cellView));

		} else {

			cellView.transform.GetChild (0).gameObject.SetActive(true);
			cellView.transform.GetChild (1).gameObject.SetActive(false);

			// Keys are read by dataIndex, so an inserted placeholder shifts every later song down
			// one index.
			string key = allKeys[dataIndex];	   
			// The song's own row: rows below an inserted ad row sit one further down.
			int songRow = (isAdView && dataIndex > DataUtil.GetSelectSongRow () + 1) ? dataIndex - 1 : dataIndex;

			GDEMusicData musicData;
			if(!GDEDataManager.DataDictionary.TryGetCustom(dataList[dataIndex], out musicData))
			{
				Debug.LogError("Error reading tunic data!");
			}


			//타이틀
			cellView.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = musicData.TITLE;
			cellView.transform.GetChild (0).GetChild (2).GetComponent<Text> ().text = musicData.PART;

			//별 3개로 부터
			for (int i = 0; i < 3; i++) {
				cellView.transform.GetChild (0).GetChild (3).GetChild (i).GetChild (0).gameObject.SetActive(false);
				cellView.transform.GetChild (0).GetChild (3).GetChild (i).GetChild (1).gameObject.SetActive(true);
			}

			//가득찬 별
			for (int j = 0; j < DataUtil.GetStar (musicData.Key); j++) {

				cellView.transform.GetChild (0).GetChild (3).GetChild (j).GetChild (0).gameObject.SetActive(true);
				cellView.transform.GetChild (0).GetChild (3).GetChild (j).GetChild (1).gameObject.SetActive(false);
			}

			//순서
			cellView.transform.GetChild (0).GetChild (4).GetChild (1).GetComponent<Text> ().text = (songRow + 1).ToString ();

			//플레이버튼
			Button playButton = cellView.transform.GetChild (0).GetChild (5).GetComponent<Button> ();
			// The play button is reset to its default look before the paid and level rules
			// override it.
			cellView.transform.GetChild (0).GetChild (5).GetChild (2).GetComponent<Text> ().text = "Play";
			cellView.transform.GetChild (0).GetChild (5).GetChild (3).gameObject.SetActive(false);
			cellView.transform.GetChild (0).GetChild (5).GetChild (4).gameObject.SetActive(false);
			cellView.transform.GetChild (0).GetChild (5).GetChild (5).gameObject.SetActive(false);

			//유료곡 구매
			if (musicData.PAID > 0 && !DataUtil.GetSongPurchase(musicData.Key)) {
				cellView.transform.GetChild (0).GetChild (5).GetChild(2).GetComponent<Text> ().text = musicData.PAID.ToString();

				cellView.transform.GetChild (0).GetChild (5).GetChild(3).gameObject.SetActive(true);

				if(musicData.PAID_TYPE == 1){
					cellView.transform.GetChild (0).GetChild (5).GetChild(4).gameObject.SetActive(true);
				}else if(musicData.PAID_TYPE == 2){
					cellView.transform.GetChild (0).GetChild (5).GetChild(5).gameObject.SetActive(true);
				}

			}

			//레벨  곡 잠금
			if (DataUtil.GetLevel() < musicData.LEVEL && musicData.PAID == 0) {
				cellView.transform.GetChild (0).GetChild (5).GetChild(2).GetComponent<Text> ().text = "Level " + musicData.LEVEL;

				cellView.transform.GetChild (0).GetChild (5).GetChild(3).gameObject.SetActive(true);

				if(musicData.PAID_TYPE == 1){
					cellView.transform.GetChild (0).GetChild (5).GetChild(4).gameObject.SetActive(false);
				}else if(musicData.PAID_TYPE == 2){
					cellView.transform.GetChild (0).GetChild (5).GetChild(5).gameObject.SetActive(false);
				}

			}
				
			// Clearing listeners keeps a recycled cell from also firing the handler of the song it
			// showed before.
			playButton.onClick.RemoveAllListeners();
			playButton.onClick.AddListener(() => {
				StartPopClick(musicData, key, songRow, cellView);
			}); 

		}

		return cellView;
	}

	//시작팝업
	private void StartPopClick(GDEMusicData musicData, string key, int songRow, CellView cellView){


		//유료곡 구매
		if (musicData.PAID != 0  && !DataUtil.GetSongPurchase(musicData.Key)) {

			// A click on an unbought paid song only buys it: rubies for PAID_TYPE 1, gold for 2,
			// opening that currency's shop when the balance is short. The method then returns
			// without opening the start popup, so playing takes a second click. Example: PAID 30
			// with 40 rubies leaves 10; with 25 it opens the ruby shop.
			if(musicData.PAID_TYPE == 1){
				if(musicData.PAID > DataUtil.GetRuby()){
					RubyPopClick();
				}else{
					DataUtil.SetRuby(DataUtil.GetRuby() - musicData.PAID);
					DataUtil.SetSongPurchase(true, musicData.Key);
					RubyText.text = DataUtil.GetRuby ().ToString ();
					DarkTonic.MasterAudio.MasterAudio.PlaySound("ok");

					// The bought cell is updated in place, so the list is not reloaded after a
					// purchase.
					cellView.transform.GetChild (0).GetChild (5).GetChild(2).GetComponent<Text> ().text = "Play";
					cellView.transform.GetChild (0).GetChild (5).GetChild(3).gameObject.SetActive(false);
					cellView.transform.GetChild (0).GetChild (5).GetChild(4).gameObject.SetActive(false);
				}
			}else if(musicData.PAID_TYPE == 2){
				if(musicData.PAID > DataUtil.GetGold()){
					GoldPopClick();
				}else{
					DataUtil.SetGold(DataUtil.GetGold() - musicData.PAID);
					DataUtil.SetSongPurchase(true, musicData.Key);
					GoldText.text = DataUtil.GetGold ().ToString ();
					DarkTonic.MasterAudio.MasterAudio.PlaySound("ok");	

					cellView.transform.GetChild (0).GetChild (5).GetChild(2).GetComponent<Text> ().text = "Play";
					cellView.transform.GetChild (0).GetChild (5).GetChild(3).gameObject.SetActive(false);
					cellView.transform.GetChild (0).GetChild (5).GetChild(5).gameObject.SetActive(false);
				}
			}
			return;
		}

		// The level check runs only after the purchase branch, so it never applies to an unbought
		// paid song.
		if (DataUtil.GetLevel () < musicData.LEVEL && musicData.PAID == 0) {
			OneButtonPopClick ("Not enough level.");
			return;
		}


		//시작 팝업 열기
		PopupOpener popupOpener = new PlayPopupOpener();
		popupOpener.popupPrefab = StartGamePopup;
		popupOpener.m_canvas = m_canvas;
		popupOpener.OpenPopup2();
		
		// Kept for RankingClick, which shows this song's leaderboard.
		selectMusicData = musicData;

		StartGamePopup.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = musicData.TITLE;
		StartGamePopup.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = DataUtil.GetTopScore(musicData.Key).ToString();
		
		//별부터 가리기
		for(int i = 0; i < 3; i++){
			StartGamePopup.transform.GetChild(4).GetChild(2).GetChild(i).gameObject.SetActive(false);
		}

		//가득찬 별들 보이기
		for(int i = 0; i < DataUtil.GetStar(musicData.Key); i++){
			StartGamePopup.transform.GetChild(4).GetChild(2).GetChild(i).gameObject.SetActive(true);
		}

		AnimatedButton gameStartButton = StartGamePopup.transform.GetChild (8).GetComponent<AnimatedButton> ();

		// The start button is shared across songs; clearing it first leaves only the current
		// song's listener.
		gameStartButton.onClick.RemoveAllListeners ();

		gameStartButton.onClick.AddListener( () =>{
			GameStart(musicData.Key, songRow);
		} );

		Image instImg = instrumentButton.transform.GetChild (1).GetComponent<Image>();
		// The instrument sprite is named by the instrument's index number.
		instImg.overrideSprite = Resources.Load( "Sprites/SongScene/" + DataUtil.GetCurrentInstrument() , typeof(Sprite)) as Sprite;

		Image modeImg;
		// The popup shows the mode currently saved: adventure mode uses mode2, otherwise mode1.
		if (DataUtil.GetIsAdventureMode ()) {
			modeImg = modeButton.transform.GetChild(1).GetComponent<Image>();
			modeImg.overrideSprite = Resources.Load( "Sprites/SongScene/mode2" , typeof(Sprite)) as Sprite;
		} else {
			modeImg = modeButton.transform.GetChild(1).GetComponent<Image>();
			modeImg.overrideSprite = Resources.Load( "Sprites/SongScene/mode1" , typeof(Sprite)) as Sprite;
		}

		StartGamePopup.transform.GetChild(12).GetComponent<Text>().text = string.Empty;

		//랭킹
		GooglePlayGame.Instance.AccessLeaderboard (selectMusicData.RANK_KEY);
	}

	//게임 시작 
	public void GameStart(string key, int songRow){
		// Only stores the selection; Start reads the row back through GetSelectSongRow to scroll
		// to it and to place the ad row.
		DataUtil.SetSelectSongKey(key);
		DataUtil.SetSelectSongRow(songRow);
	}

	//악기 버튼
	public void InstrumentClick(){
		List<int> currentInstrumentList = new List<int> ();
		int currentInstrument = 0;

		// Collects the owned instrument indices 0–3 in order and notes the current one's position
		// in that list. Example: owned 0, 1, 3 with current 1 gives position 1, so the next is
		// list[2] = 3; when the current is last, the next is 0.
		for (int i = 0; i < 4; i++) {
			if (DataUtil.GetInstrument (i)) {
				currentInstrumentList.Add (i);

				if(DataUtil.GetCurrentInstrument () == i){
					currentInstrument = currentInstrumentList.Count - 1;
				}
			}
		}

		int nextInst = 0;

		if (currentInstrumentList.Count - 1 == currentInstrument) {
			nextInst = 0;
		} else {
			nextInst = currentInstrumentList [currentInstrument + 1];
		}

		// With only one instrument owned there is nothing to cycle to, so the shop opens instead.
		if (currentInstrumentList.Count == 1) {
			ShopPopClick ();
		} else {
			Image instImg = instrumentButton.transform.GetChild(1).GetComponent<Image>();
			instImg.overrideSprite = Resources.Load( "Sprites/SongScene/" + nextInst, typeof(Sprite)) as Sprite;
			
			DataUtil.SetCurrentInstrument (nextInst);	
		}
	}

	//모드 버튼
	public void ModeClick(){
		Image modeImg;
		// The sprite is set to the mode it is about to switch to, since the flag is flipped only
		// afterwards.
		if (DataUtil.GetIsAdventureMode ()) {
			modeImg = modeButton.transform.GetChild(1).GetComponent<Image>();
			modeImg.overrideSprite = Resources.Load( "Sprites/SongScene/mode1" , typeof(Sprite)) as Sprite;
		} else {
			modeImg = modeButton.transform.GetChild(1).GetComponent<Image>();
			modeImg.overrideSprite = Resources.Load( "Sprites/SongScene/mode2" , typeof(Sprite)) as Sprite;
		}

		DataUtil.SetIsAdventureMode (!DataUtil.GetIsAdventureMode ());
	}

	//랭킹 
	public void RankingClick(){
		GooglePlayGame.Instance.ShowLeaderBoard (selectMusicData.RANK_KEY);
	}

	public void RankingMainClick(){
		GooglePlayGame.Instance.ShowLeaderBoard (string.Empty);
	}
	public void AchievementClick(){
		GooglePlayGame.Instance.ShowAchievementBoard ();
	}

	//악기 상점
	public void ShopPopClick(){

		PopupOpener popupOpener = new PlayPopupOpener();
		popupOpener.popupPrefab = ShopPopup;
		popupOpener.m_canvas = m_canvas;
		popupOpener.OpenPopup2();

		// Starts at 1, matching ShopBuyClick, which ignores index 0; owned instruments are shown
		// as "Have" with their animation stopped.
		for(int i = 1; i < ShopBuyButton.Length; i++){
			if(DataUtil.GetInstrument(i)){

				Text goldPrice = ShopBuyButton[i].transform.GetChild(1).GetComponent<Text>();
				goldPrice.text = "Have";
				ShopBuyButton[i].transform.GetChild(2).gameObject.SetActive(false);
				//애니메이션 정지
				ShopBuyButton[i].GetComponent<Animator>().enabled = false;
				ShopBuyButton[i].GetComponent<AnimatedButton>().enabled = false; 
			}
		}
	}

	//악기 구매 버튼누를시
	public void ShopBuyClick(int index){
		//filterbutton
		if(index == 0){

			return;
		}

		// Index 1 is paid in gold and any higher index in rubies; the price is parsed from the
		// button's own label after removing thousands commas, e.g. "1,500" becomes 1500.
		if (index == 1) {

			Text goldPrice = ShopBuyButton [index].transform.GetChild (1).GetComponent<Text> ();
			string safePrice = goldPrice.text.Replace (",", string.Empty);
			//돈 부족시
			if (int.Parse (safePrice) > DataUtil.GetGold ()) {
				GoldPopClick ();
				return;
			}

			// The button is marked owned, then the instrument is unlocked, the price is charged
			// and it becomes the current instrument.
			goldPrice.text = "Have";
			ShopBuyButton [index].transform.GetChild (2).gameObject.SetActive (false);

			//애니메이션 정지
			ShopBuyButton [index].GetComponent<Animator> ().enabled = false;
			ShopBuyButton [index].GetComponent<AnimatedButton> ().enabled = false; 
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("ok");
			DataUtil.SetInstrument (true, index);
			DataUtil.SetGold (DataUtil.GetGold () - int.Parse (safePrice));
		
			DataUtil.SetCurrentInstrument(index);

			GoldText.text = DataUtil.GetGold ().ToString ();
		} else {

			Text rubyPrice = ShopBuyButton[index].transform.GetChild(1).GetComponent<Text>();
			string safePrice = rubyPrice.text.Replace(",", string.Empty);
			Debug.Log(index);

			//돈 부족시
			if(int.Parse(safePrice) > DataUtil.GetRuby()){
				RubyPopClick();
				return;
			}

			rubyPrice.text = "Have";
			ShopBuyButton[index].transform.GetChild(2).gameObject.SetActive(false);

			//애니메이션 정지
			ShopBuyButton[index].GetComponent<Animator>().enabled = false;
			ShopBuyButton[index].GetComponent<AnimatedButton>().enabled = false; 
			DarkTonic.MasterAudio.MasterAudio.PlaySound("ok");	
			DataUtil.SetInstrument(true, index);
			DataUtil.SetRuby(DataUtil.GetRuby() - int.Parse(safePrice));
			
			DataUtil.SetCurrentInstrument(index);
			RubyText.text = DataUtil.GetRuby ().ToString();
		}

	}

	//골드 상점
	public void GoldPopClick(){

		PopupOpener popupOpener = new PlayPopupOpener();
		popupOpener.popupPrefab = GoldPopup;
		popupOpener.m_canvas = m_canvas;
		popupOpener.OpenPopup2();
	}

	//골드 구입 하기
	private void GoldBuySetting(int price, int getGold){

		// Trades rubies for gold at the rates GoldBuyClick passes; when rubies are short, the ruby
		// shop opens and nothing changes. Example: GoldBuySetting(5, 550) with 7 rubies leaves 2
		// rubies and adds 550 gold.
		if (DataUtil.GetRuby () < price) {
			RubyPopClick();
		} else {
			DataUtil.SetRuby(DataUtil.GetRuby () - price);
			DataUtil.SetGold(DataUtil.GetGold () + getGold);

			DarkTonic.MasterAudio.MasterAudio.PlaySound("continue");	

			GoldPopup.GetComponent<Popup>().Close2();

			RubyText.text = DataUtil.GetRuby().ToString();
			GoldText.text = DataUtil.GetGold().ToString();
			OneButtonPopClick ("Got \n" +getGold.ToString() + " Golds.");
		}
	}

	//골드 구입누르면
	public void GoldBuyClick(int index){
		//filterbutton
		if(index == 0){
		
		}else if(index == 1){
			// Index 0 and any index above 5 do nothing; larger packs give more gold per ruby: 100,
			// 110, 130, 140 and 150.
			GoldBuySetting(1,100);
		}else if(index == 2){
			GoldBuySetting(5,550);
		}else if(index == 3){
			GoldBuySetting(10,1300);
		}else if(index == 4){
			GoldBuySetting(50,7000);
		}else if(index == 5){
			GoldBuySetting(100,15000);
		}

	}

	// 루비 상점
	public void RubyPopClick(){
		PopupOpener popupOpener = new PlayPopupOpener();
		popupOpener.popupPrefab = RubyPopup;
		popupOpener.m_canvas = m_canvas;
		popupOpener.OpenPopup2();
	}


	//팝업
	public void OneButtonPopClick(string message){
		PopupOpener popupOpener = new PlayPopupOpener();
		popupOpener.popupPrefab = OneButtonPopup;

		// The message is written before opening so the popup appears with it.
		OneButtonPopup.transform.GetChild(1).GetComponent<Text>().text = message;
		popupOpener.m_canvas = m_canvas;
		popupOpener.OpenPopup2();
	}

	//광고 in game 
	public void FreeAd(){
		// Asks the native side for an in-game ad; RewordRuby is the method here that grants the
		// one-ruby reward.
		apm.CallAndroid_Free_AD (string.Empty);

	}

	//인게임 광고 끝
	public void RewordRuby(){
		DataUtil.SetRuby(DataUtil.GetRuby () + 1);
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("continue");
			
		RubyText.text = DataUtil.GetRuby ().ToString ();
		GoldText.text = DataUtil.GetGold ().ToString ();
		OneButtonPopClick ("Got a One Ruby!");
	}

	//페북광고
	public void FackbookAd(string _FacebookAdArg){

		// The payload is stored even when the ad row already exists, so a later FacebookADSetting
		// uses the newest one.
		FacebookAdArg = _FacebookAdArg;
		
		if (isAdView) {return;}

				isAdView = true;

				scroller.ClearAll ();

				// The same placeholder goes in at the same index in both lists. Example: selected
				// row 4 puts it at index 5; the song formerly at 5 moves to 6, and since its
				// songRow is 5 it still shows number 6.
				dataList.Insert (DataUtil.GetSelectSongRow () + 1, Constants.AdRow);
				allKeys.Insert (DataUtil.GetSelectSongRow () + 1, Constants.AdRow);

				scroller.ReloadData();
				scroller.JumpToDataIndex ( DataUtil.GetSelectSongRow (), 0, 0f, false, vScrollerTweenType, 0f);

	}


	//페북광고 세팅
	public IEnumerator FacebookADSetting(CellView cellView){ 

		// The split payload must have at least six parts, because indices up to 5 are read.
		string[] arg = FacebookAdArg.Split ('$');
		//타이틀
		cellView.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = arg[0];
		cellView.transform.GetChild (1).GetChild (2).GetComponent<Text> ().text = arg[2];
		cellView.transform.GetChild (1).GetChild (5).GetChild(2).GetComponent<Text> ().text = arg[3];
		
		WWW www = new WWW(arg [5]);
		// Yields until the download finishes before the texture is read.
		yield return www;
		
		Texture2D mTex = www.texture;
		
		//sprite로 변환
		if(mTex != null){
			Image icon = cellView.transform.GetChild (1).GetChild (3).GetComponent<Image>();
			icon.sprite = Sprite.Create(mTex , new Rect(0, 0, mTex.width, mTex.height) , new Vector2(0.5f, 0.5f));
			icon.gameObject.SetActive (true);
		}

		
		www.Dispose();
		
		//버튼
		Button button = cellView.transform.GetChild (1).GetChild (5).GetComponent<Button> ();
		
		// Rebinding after clearing keeps a recycled ad cell to one click handler.
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener (() => {
			FackbookAdClick();
		});

		Button adchoicesbutton = cellView.transform.GetChild (1).GetChild (6).GetComponent<Button> ();
		
		adchoicesbutton.onClick.RemoveAllListeners();
		adchoicesbutton.onClick.AddListener (() => {
			AdchoicesClick(cellView);
		});
	}

	//페북광고 클릭
	public void FackbookAdClick(){
		apm.CallAndroid_facebookAdClick("1");
	}

	public void AdchoicesClick(CellView cellView){

	

		Transform adchoices = cellView.transform.GetChild (1).GetChild (7);
		Transform adchoicesText = cellView.transform.GetChild (1).GetChild (8);

		// A local x of 328 or more means collapsed: the first tap slides the panel to 218, shows
		// the text and schedules a collapse. A tap while expanded calls the native AdChoice
		// handler instead.
		if (adchoices.localPosition.x >= 328) {
						adchoices.DOLocalMoveX (218, .3f);
						adchoicesText.DOScaleX (1, .3f);
						// StopAllCoroutines ends every coroutine this component started, which
						// also cancels a pending collapse, so the 3 s timer starts again.
						StopAllCoroutines ();
		
						StartCoroutine( AdChoiceReset(cellView));
				}else{
						apm.CallAndroid_AdChoice("1");
		}
	}

	public IEnumerator AdChoiceReset(CellView cellView){
		Transform adchoices = cellView.transform.GetChild (1).GetChild (7);
		Transform adchoicesText = cellView.transform.GetChild (1).GetChild (8);

		// After 3 s the panel moves back to 328 and the text shrinks away, returning to the
		// collapsed state.
		yield return new WaitForSeconds (3f);

		adchoices.DOLocalMoveX (328, .15f);
		adchoicesText.DOScaleX (0, .1f);

	}

	public void AddADRow(){
				// Same insertion as FackbookAd but without storing a payload; the shared isAdView
				// guard lets only the first of the two add the row.
				if (isAdView) {return;}
		
				isAdView = true;
		
				scroller.ClearAll ();
		
				dataList.Insert (DataUtil.GetSelectSongRow () + 1, Constants.AdRow);
				allKeys.Insert (DataUtil.GetSelectSongRow () + 1, Constants.AdRow);

				scroller.ReloadData();
				scroller.JumpToDataIndex ( DataUtil.GetSelectSongRow (), 0, 0f, false, vScrollerTweenType, 0f);
	}
}
