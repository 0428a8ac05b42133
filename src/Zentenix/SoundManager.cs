/*
 * Plays sound effects and background music through CRI Atom players. SeHandler is a static front
 * that finds the scene's CriSeHandler and forwards calls to it. CriSeHandler keeps a fixed pool of
 * players, loads cue sheets per category, and throttles repeats of an id with timers that Update
 * counts down. Its download coroutines copy sheet bytes into assetsPath before adding them.
 * CriBgmHandler runs one player as a state machine stepped in FixedUpdate: ChangeBGM and the fade
 * methods set the state, and a coroutine loads files and starts the cue.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

namespace Zentenix {
	public partial class SeHandler : MonoBehaviour {
		static public readonly string ControlZoom = "Zoom";
		/// <summary>
		/// Cached handler. IsPlaying and SeVolume read this field directly, so they treat the
		/// handler as absent until Instance has run once.
		/// </summary>
		static private CriSeHandler instance;
		static public float Volume = 1.0f;
		/// <summary>
		/// Searches the scene on first use and caches the result; while the cache is still null,
		/// every access searches again.
		/// </summary>
		public static CriSeHandler Instance {
			get {
				if (instance == null) {
					instance = UnityEngine.Object.FindObjectOfType<CriSeHandler>();
				}
				return instance;
			}
		}

		static public bool IsPlaying(int seId){
			return instance == null ? false : instance.IsPlaying(seId);
		}

		/// <summary>
		/// Sends val scaled by the static Volume to the control, then applies it to the slot's
		/// current playback without restarting it. Nothing happens for an id that holds no slot.
		/// </summary>
		static public void SetAisacParameter(int seId,float val,string control = "Any"){
			CriSeHandler.CriPlayerInfo cpi = instance.GetPlayerInfo(seId);
			if (cpi != null) {
				cpi.criPlayer.SetAisac(control,val * Volume);
				cpi.criPlayer.Update(cpi.criPlayback);
			}
		}
		/// <summary>
		/// Stores the new level, forced to 0 while the handler is muted, then re-sends the zoom
		/// AISAC for the fixed ids 114, 115, 113 and 154 and for the airplane and helicopter
		/// effects, but only where they hold a slot. The value passed is SliderValue * val, and
		/// SetAisacParameter multiplies it by Volume, which now equals val; so slider 1.0 and val
		/// 0.5 send 0.25.
		/// </summary>
		static public void SeVolume(float val){
			if (instance == null) return;
			if (instance.MuteEnabled)val = 0;
			Volume = instance.SeVolume = val;
			CriSeHandler.CriPlayerInfo cpi;
			cpi = Instance.GetPlayerInfo(114);
			if (cpi != null) {
				SetAisacParameter(114,ZoomController.SliderValue * val,ControlZoom);
			}
			cpi = Instance.GetPlayerInfo(115);
			if (cpi != null) {
				SetAisacParameter(115,ZoomController.SliderValue * val,ControlZoom);
			}
			cpi = Instance.GetPlayerInfo(113);
			if (cpi != null) {
				SetAisacParameter(113,ZoomController.SliderValue * val,ControlZoom);
			}
			cpi = Instance.GetPlayerInfo(154);
			if (cpi != null) {
				SetAisacParameter(154,ZoomController.SliderValue * val,ControlZoom);
			}
			int seId1 = FlightObjectManager.GetSe(FlightObjectManager.SE_TYPE.AIRPLANE);
			int seId2 = FlightObjectManager.GetSe(FlightObjectManager.SE_TYPE.HELICOPTER);
			if (Instance.GetPlayerInfo(seId1) != null) {
				SetAisacParameter(seId1,ZoomController.SliderValue * val,ControlZoom);
			}
			if(Instance.GetPlayerInfo(seId2) != null) {
				SetAisacParameter(seId2,ZoomController.SliderValue * val,ControlZoom);
			}
		}

		/// <summary>
		/// These Play overloads and Stop do nothing when no CriSeHandler exists in the scene.
		/// </summary>
		static public void Play(int seId){
			if (Instance != null) {
				Instance.Play(seId);
			}
		}
		static public void Play(int seId,string control,float val){
			if (Instance != null) {
				Instance.Play(seId,control,val);
			}
		}
		static public void Play(SystemSeID seId){
			if (Instance != null) {
				Instance.Play(seId);
			}
		}

		public static void UpdateAllVolume() {
			Instance.UpdateAllVolume();
		}

		public static void Stop(int seId){
			if (Instance != null) {
				Instance.Stop(seId);
			}
		}
	}

	/// <summary>
	/// Each slot keeps its cueName after it finishes, and Play binds a name to a slot only when no
	/// slot has that name yet. So each cue name maps to at most one slot, and GetPlayerInfo,
	/// IsPlaying and Stop find that slot by name.
	/// </summary>
	public class CriSeHandler : MonoBehaviour{
		/// <summary>
		/// isBusy is set by Play and cleared by Stop, or by Update once the player leaves
		/// Prep/Playing. criPlayback is the handle returned by the most recent Start.
		/// </summary>
		public class CriPlayerInfo {
			public CriAtomExPlayer criPlayer;
			public CriAtomExPlayback criPlayback;
			public string cueName;
			public bool isBusy;
			public SeID.CueCategory category;

			public CriPlayerInfo() {
				criPlayer   = new CriAtomExPlayer();
				cueName     = string.Empty;
				isBusy      = false;
				category    = SeID.CueCategory.Sys;
			}
		}

		/// <summary>
		/// Pool size; when every slot is busy with other cues, Play drops the request.
		/// </summary>
		private const int MAX_CRI_PLAYER = 8;
		private const string acfFilePath = "71346275898.acf";
		public const string cueSheetName = "sim";
		public const string criRootPath = "4634857692/";
		/// <summary>
		/// Minimum gap between starts of the same id; 0.05 s is about three frames at 60 fps.
		/// </summary>
		private const float DEFAULT_DELAY_SECOND = 0.05f;
		private List<CriPlayerInfo> criPlayerInfo;
		/// <summary>
		/// Seconds left before each id may start again; built in Start with one entry per
		/// SeID.CueInfoDict key.
		/// </summary>
		private Dictionary<int, float> delaySeconds;
		private class CueSheetInfo
		{
			public string cueSheetName;
			public string acbFilePath;
			public CueSheetInfo(string name, string path)
			{
				this.cueSheetName = name;
				this.acbFilePath = path;
			}
		}
		/// <summary>
		/// AddCueSheet(category) resolves these file names against assetsPath, whereas Start loads
		/// the Sys sheet under criRootPath instead.
		/// </summary>
		private Dictionary<SeID.CueCategory, CueSheetInfo> criCueInfoDict = new Dictionary<SeID.CueCategory, CueSheetInfo>
		{
			{ SeID.CueCategory.Sys , new CueSheetInfo("sys", "4578938756.acb")},
			{ SeID.CueCategory.Sim , new CueSheetInfo("sim" , "sim.acb")},
			{ SeID.CueCategory.Game, new CueSheetInfo("game", "game.acb")}
		};
		/// <summary>
		/// Loaded ACB per category; Play returns early for a cue whose category has no entry here.
		/// </summary>
		private Dictionary<SeID.CueCategory, CriAtomExAcb> criAcbDict = new Dictionary<SeID.CueCategory, CriAtomExAcb>();
		private float seVlume = 1.0f;
		public bool MuteEnabled { get; set; }

		public List<CriPlayerInfo> CriPlayerInfoList{
			get{ return criPlayerInfo; }
		}

		public string assetsPath
		{
			get{
				return BGMHandler.Instance.assetsPath;
			}
		}

		/// <summary>
		/// The getter returns the stored level times the master volume, so 0.5 with master 0.8
		/// gives 0.4. The setter stores the raw level.
		/// </summary>
		public float SeVolume
		{
			get
			{
				return seVlume * SoundVolume.Master;
			}
			set
			{
				seVlume = value;
			}
		}


		/// <summary>
		/// Registers the ACF and DSP bus setting before any cue sheet is added and loads only the
		/// Sys sheet. It then builds the delay table and player pool that Update, Play and
		/// OnDestroy need.
		/// </summary>
		void Start(){
			CriAtomEx.RegisterAcf(null, Path.Combine(CriWare.streamingAssetsPath, criRootPath + acfFilePath));
			CriAtomEx.AttachDspBusSetting("DspBusSetting_0");
			AddCueSheet(SeID.CueCategory.Sys, criCueInfoDict[SeID.CueCategory.Sys].cueSheetName, criRootPath + criCueInfoDict[SeID.CueCategory.Sys].acbFilePath);
			delaySeconds = new Dictionary<int,float>();
			foreach (KeyValuePair<int, SeID.CueInfo> kv in SeID.CueInfoDict) {
				delaySeconds.Add(kv.Key, 0.0f);
			}
			criPlayerInfo = new List<CriPlayerInfo>();
			for(int idx = 0; idx < MAX_CRI_PLAYER; ++idx) {
				criPlayerInfo.Add(new CriPlayerInfo());
			}
			SeVolume = SoundVolume.Se;
			MuteEnabled = SoundVolume.IsMuteSe;
		}
		
		/// <summary>
		/// Returns until Start has built the pool. A slot is marked free once its player leaves
		/// Prep/Playing, so isBusy can trail the real status by up to one frame.
		/// </summary>
		void Update(){
			if(criPlayerInfo == null) return;
			foreach(CriPlayerInfo info in criPlayerInfo) {
				if(info.isBusy) {
					CriAtomExPlayer.Status status = info.criPlayer.GetStatus();
					if(status == CriAtomExPlayer.Status.Prep || status == CriAtomExPlayer.Status.Playing) {
						continue;
					}
					info.isBusy = false;
				}
			}
			{ // 連続発生ディレイ管理
				foreach (KeyValuePair<int, SeID.CueInfo> kv in SeID.CueInfoDict) {
					// Indexing here assumes delaySeconds holds every key of SeID.CueInfoDict,
					// which Start provides; timers never go below 0.
					delaySeconds[kv.Key] = Mathf.Max(0, delaySeconds[kv.Key] - Time.deltaTime);
				}
			}
		}

		/// <summary>
		/// Disposes every player and drops the pool, after which Update and UpdateAllVolume return
		/// early. Clear calls this and then rebuilds the pool.
		/// </summary>
		void OnDestroy(){
			if(criPlayerInfo == null) return;
			foreach(CriPlayerInfo info in criPlayerInfo) {
				info.criPlayer.Dispose();
				info.criPlayer = null;
			}
			criPlayerInfo.Clear();
			criPlayerInfo = null;
		}

		public void Play(int seId){
			Play(seId, SeVolume);
		}

		public void Play(SystemSeID systemSeId){
			Play((int)systemSeId);
		}
		
		/// <summary>
		/// Checks run in this order: mute, unknown id (logged), id without a delay entry, id still
		/// inside its delay window, and category whose sheet is not loaded. Each one returns
		/// without playing.
		/// </summary>
		public void Play(int seId,float volmue){
			if(MuteEnabled) return;
			if(!SeID.CueInfoDict.ContainsKey(seId)) {
				Debug.LogError(string.Format("not found seId[{0}]",seId));
				return;
			}
			if (!delaySeconds.ContainsKey(seId)) return;
			if (delaySeconds[seId] > 0) return;
			SeID.CueInfo cueInfo = SeID.CueInfoDict[seId];
			CriAtomExAcb criAcb = null;
			if(!criAcbDict.TryGetValue(cueInfo.cueCategory, out criAcb)) {
				return;
			}
			// 既に再生中か
			foreach(CriPlayerInfo info in criPlayerInfo) {
				// A slot with this cue name is restarted whether or not it is busy, reusing the
				// cue it already holds, so no SetCue is needed.
				if(info.cueName.Equals(cueInfo.cueName)) {
					info.criPlayer.SetVolume(volmue);
					info.criPlayback = info.criPlayer.Start();
					info.isBusy = true;
					delaySeconds[seId] = DEFAULT_DELAY_SECOND;
					return;
				}
			}
			// 空いているか
			foreach(CriPlayerInfo info in criPlayerInfo) {
				// Takes the first free slot and rebinds it to this cue and category. If no slot is
				// free the request is dropped and the delay timer stays unchanged.
				if(!info.isBusy) {
					info.cueName = cueInfo.cueName;
					info.criPlayer.SetCue(criAcb, cueInfo.cueName);
					info.criPlayer.SetVolume(volmue);
					info.criPlayback = info.criPlayer.Start();
					info.isBusy = true;
					info.category = cueInfo.cueCategory;
					delaySeconds[seId] = DEFAULT_DELAY_SECOND;
					return;
				}
			}
		}

		/// <summary>
		/// If Play was skipped, for example inside the delay window, but the cue already has a
		/// slot, the AISAC value still goes to that slot's last playback.
		/// </summary>
		public void Play(int seId,string controlName,float value){
			Play(seId, SeVolume);
			CriPlayerInfo info = GetPlayerInfo(seId);
			if (info != null) {
				info.criPlayer.SetAisac(controlName, value);
				info.criPlayer.Update(info.criPlayback);
			}
		}

		/// <summary>
		/// Acts on the playback handle stored by the slot's last Start.
		/// </summary>
		public void SetNextBlockIndex(CriPlayerInfo criPlayerInfo,int blockIndex){
			criPlayerInfo.criPlayback.SetNextBlockIndex(blockIndex);
		}

		public void SetAisac(int seId,string controlName,float value){
			CriPlayerInfo info = GetPlayerInfo(seId);
			if (info != null) {
				info.criPlayer.SetAisac(controlName, value);
				info.criPlayer.Update(info.criPlayback);
			}
		}

		public void Stop(int seId){
			// While muted, Stop is skipped only when the cue holds no busy slot.
			if(MuteEnabled && !IsPlaying(seId)) return;
			if(!SeID.CueInfoDict.ContainsKey(seId)) {
				Debug.LogError(string.Format("not found seId[{0}]",seId));
				return;
			}
			string cueName = SeID.CueInfoDict[seId].cueName;
			// Stops only the first busy slot with this cue name, which by the pool's rule is the
			// only slot that can hold it.
			foreach(CriPlayerInfo info in criPlayerInfo) {
				if(info.cueName.Equals(cueName) && info.isBusy) {
					info.criPlayer.Stop();
					info.isBusy = false;
					return;
				}
			}
		}

		/// <summary>
		/// Deletes the .acb and .awb files in assetsPath only in the Resources and LocalAssetBundle
		/// load modes; in other modes the files are kept.
		/// </summary>
		public void ClearCache(){
			bool clearAll = MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources || MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.LocalAssetBundle;
			if(clearAll){
				if (Directory.Exists(assetsPath)) {
					foreach (var acb in Directory.GetFiles(assetsPath, "*.acb")) {
						File.Delete(acb);
					}
					foreach (var awb in Directory.GetFiles(assetsPath, "*.awb")) {
						File.Delete(awb);
					}
				}
			}
		}

		public void CreateCache(){
		}

		/// <summary>
		/// Returns the slot bound to the id's cue name even when it is idle. Returns null for an
		/// unknown id or for a cue not played since the pool was built.
		/// </summary>
		public CriPlayerInfo GetPlayerInfo(int seId){
			if(SeID.CueInfoDict.ContainsKey(seId)) {
				SeID.CueInfo cueInfo = SeID.CueInfoDict[seId];
				foreach(CriPlayerInfo info in criPlayerInfo) {
					if(info.cueName.Equals(cueInfo.cueName)) {
						return info;
					}
				}
			}
			return null;
		}

		public bool IsPlaying(int seId){
			CriPlayerInfo info = GetPlayerInfo(seId);
			return info == null ? false : info.isBusy;
		}

		/// <summary>
		/// Does nothing if the category is already loaded. A category missing from criCueInfoDict
		/// makes the indexer throw KeyNotFoundException.
		/// </summary>
		public void AddCueSheet(SeID.CueCategory category)
		{
			if (!criAcbDict.ContainsKey(category))
			{
				CueSheetInfo criCueInfo = criCueInfoDict[category];
				string acbFilePath = Path.Combine(assetsPath, criCueInfo.acbFilePath);
				AddCueSheet(category, criCueInfo.cueSheetName, acbFilePath);
			}
		}

		/// <summary>
		/// A category already in criAcbDict is left as it is, even if a different sheet name or
		/// path is passed.
		/// </summary>
		public void AddCueSheet(SeID.CueCategory category, string sheetName, string filePath) {
			if (criAcbDict.ContainsKey(category)) {
				return;
			}
			CriAtom.AddCueSheet(sheetName, filePath, "", null);
			criAcbDict.Add(category, CriAtom.GetAcb(sheetName));
		}

		/// <summary>
		/// Later Play calls for this category return early until the sheet is added again. Busy
		/// players of the category are not stopped here.
		/// </summary>
		public void RemoveCueSheet(SeID.CueCategory category, string sheetName)
		{
			CriAtom.RemoveCueSheet(sheetName);
			criAcbDict.Remove(category);
		}

		/// <summary>
		/// Applies the current SeVolume to busy slots only; idle slots get their volume on their
		/// next Play.
		/// </summary>
		public void UpdateAllVolume() {
			if(criPlayerInfo == null) return;
			foreach(CriPlayerInfo info in criPlayerInfo) {
				if(info.isBusy)
				{
					info.criPlayer.SetVolume(SeVolume);
					info.criPlayer.UpdateAll();
				}
			}
		}

		/// <summary>
		/// Stops every busy slot whose last assigned category matches, whereas Stop(int) stops one
		/// slot.
		/// </summary>
		public void Stop(SeID.CueCategory category)
		{
			foreach (CriPlayerInfo info in criPlayerInfo) {
				if (info.isBusy && info.category == category) {
					info.criPlayer.Stop();
					info.isBusy = false;
				}
			}
		}

		/// <summary>
		/// Stops busy players, disposes the pool and builds MAX_CRI_PLAYER fresh slots, so all
		/// cue-name bindings are lost. Loaded cue sheets and delay timers stay as they were.
		/// </summary>
		public void Clear()
		{
			foreach (CriPlayerInfo info in criPlayerInfo) {
				if (info.isBusy) {
					info.criPlayer.Stop();
				}
			}
			OnDestroy();
			criPlayerInfo = new List<CriPlayerInfo>();
			for (int idx = 0; idx < MAX_CRI_PLAYER; ++idx) {
				criPlayerInfo.Add(new CriPlayerInfo());
			}
		}

		public Coroutine DownloadAddSe(SeID.CueCategory category)
		{
			return StartCoroutine(CoDownloadAddSe(category));
		}

		/// <summary>
		/// Does nothing for a category missing from criCueInfoDict. Otherwise it waits until the
		/// ACB file is copied into assetsPath, then adds the sheet from there.
		/// </summary>
		public IEnumerator CoDownloadAddSe(SeID.CueCategory category)
		{
			CriSeHandler.CueSheetInfo criCueInfo = null;
			if (criCueInfoDict.TryGetValue(category, out criCueInfo))
			{
				yield return StartCoroutine(CoDownloadSe(criCueInfo.acbFilePath));
				this.AddCueSheet(category);
			}
		}

		public Coroutine DownloadAddSe(SeID.CueCategory category, string sheetName, string filename)
		{
			return StartCoroutine(CoDownloadAddSe(category, sheetName, filename));
		}

		public IEnumerator CoDownloadAddSe(SeID.CueCategory category, string sheetName, string filename)
		{
			yield return StartCoroutine(CoDownloadSe(filename));
			var acbFile = Path.Combine(assetsPath, filename);
			this.AddCueSheet(category, sheetName, acbFile);
		}


		/// <summary>
		/// The asset name swaps '.' for '@', so sim.acb is requested as sim@acb. If the file
		/// already exists in assetsPath nothing is loaded. Otherwise the TextAsset's bytes are
		/// written there, creating the folder first.
		/// </summary>
		public IEnumerator CoDownloadSe(string filename)
		{
			var assetName = filename.Replace('.', '@');
			if (!File.Exists(assetsPath + "/" + filename))
			{
				AssetLoader loader = AssetLoader.Create();
				yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.BGM, assetName);
				var textAsset = loader.GetAsset<TextAsset>();
				if (!Directory.Exists(assetsPath))
				{
					Directory.CreateDirectory(assetsPath);
				}
				File.WriteAllBytes(assetsPath + "/" + filename, textAsset.bytes);
				loader.UnLoadAll();
			}
		}
	}

	public class CriMainBgmHandler : CriBgmHandler
	{

	}

	/// <summary>
	/// ChangeBGM, FadeOutBGM and fadeOutStopBgm only set the state and ids. FixedUpdate then steps
	/// the fades once per physics step and hands START to the play_start coroutine.
	/// </summary>
	public class CriBgmHandler : MonoBehaviour{
		private CriBgmHandler.BgmState state=BgmState.BGM_WAIT;
		private CriAtomExPlayer			criPlayer = null;
		private CriAtomExAcb criAcb = null;
		public System.Action onPlayed = null;



		/// <summary>
		/// requestSourceId is the id play_start last started, sourceId is the id being played or
		/// switched to, and oldSourceId is the id stop_bgm treats as playing. -1 means none.
		/// </summary>
		private int requestSourceId = 0;
		private int oldSourceId = -1;
		private int sourceId = -1;
		/// <summary>
		/// Target level computed by UpdateVolume; the fades subtract fractions of it on each step.
		/// </summary>
		private float orgVolume = 1.0f;
		private float fadeOutSpeed = 0.1f;

		private string currentCriFileName = string.Empty;
		/// <summary>
		/// This property and CurrentBgmName report values only while the player is Playing;
		/// otherwise they return 0 and null.
		/// </summary>
		public float CurrentVolume{
			get{
				if(criPlayer != null && criPlayer.GetStatus() == CriAtomExPlayer.Status.Playing){
					return criPlayer.GetParameterFloat32(CriAtomEx.Parameter.Volume);
				}
				return 0;
			}
		}

		public string CurrentBgmName{
			get{
				if(criPlayer != null && criPlayer.GetStatus() == CriAtomExPlayer.Status.Playing){
					return currentCriFileName;
				}
				return null;
			}
		}
		
		/// <summary>
		/// The download coroutines write into and read from this folder, so both must resolve the
		/// same load mode.
		/// </summary>
		public string assetsPath{
			get{
				if (MonoBehaviourSingleton<SystemSetting>.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.Resources) {
					return Path.Combine(CriWare.streamingAssetsPath, "4634857692");
				}else {
					return Application.temporaryCachePath + "/AssetBundle/Package/Sound/CRI/Android";
				}
			}
		}
		public int CurrentId{
			get{
				return state == BgmState.BGM_WAIT ? requestSourceId : sourceId;
			}
		}

		public const float DelayStartDuration = 0.2f;

		public void Start()
		{
			criPlayer = new CriAtomExPlayer();
		}

		public void FixedUpdate()
		{
			switch (state)
			{
			case BgmState.BGM_WAIT:
				break;
			// Switches to LOADING before starting the coroutine so the next step does not start a
			// second one.
			case BgmState.BGM_START:
				state=BgmState.BGM_LOADING;
				StartCoroutine(play_start());
				break;
			case BgmState.BGM_LOADING:
				break;

			case BgmState.BGM_PLAYING:
				playing();
				break;
			case BgmState.BGM_PLAYING_VOLUME:
				playing_volume_down();
				break;

			case BgmState.BGM_CHANGING_VOLUME:
				changing();
				break;

			case BgmState.BGM_CHANGE:
				change_bgm();
				break;

			case BgmState.BGM_FADEOUT_VOLUME:
				fadeout();
				break;

			case BgmState.BGM_STOP:
				stop_bgm();
				state=BgmState.BGM_WAIT;
				break;
			}
		}
		public void OnDestroy()
		{
			DisposeCriFiles();
			if(criPlayer != null) {
				criPlayer.Dispose();
				criPlayer = null;
			}
		}
		/// <summary>
		/// Drops the loaded ACB but keeps the player; since criAcb is then null, play_start reloads
		/// the files next time.
		/// </summary>
		public void Reset(){
			DisposeCriFiles();
		}

		public void PreloadAudioFile(int id)
		{
		}
		public bool DestroyAudioFile(int id)
		{
			return true;
		}

		/// <summary>
		/// Muting sets the target to 0 rather than pausing. Otherwise the target is the BGM level
		/// times the master level.
		/// </summary>
		public void UpdateVolume()
		{
			if(IsMute()) {
				orgVolume = 0;
			}else {
				orgVolume = SoundVolume.Bgm * SoundVolume.Master;
			}
			if(criPlayer != null) {
				criPlayer.SetVolume(orgVolume);
				criPlayer.UpdateAll();
			}
		}

		public Coroutine DownloadBgm(int bgmId)
		{
			return StartCoroutine(CoDownloadBgm(bgmId));
		}

		public Coroutine DownloadAndPlayBgm(int bgmId)
		{
			return StartCoroutine(CoDownloadAndPlayBgm(bgmId));
		}

		public Coroutine DownloadAndPlayBgmDelay(int bgmId, float delayTime= DelayStartDuration)
		{
			return StartCoroutine(CoDownloadAndPlayBgm(bgmId, delayTime));
		}

		/// <summary>
		/// Does nothing for unknown ids; otherwise copies the ACB and then the AWB into assetsPath.
		/// </summary>
		public IEnumerator CoDownloadBgm(int bgmId)
		{
			BgmCriInfo info;
			if (BgmIDs.InfoTable.TryGetValue(bgmId, out info))
			{
				yield return StartCoroutine(LoadAndInstallBGM(info.CriAcbFilename + "@acb"));
				yield return StartCoroutine(LoadAndInstallBGM(info.CriAwbFilename + "@awb"));
			}
		}

		/// <summary>
		/// Reads SinceStartup before the download, then waits only for the part of delayTime the
		/// download did not use. With 0.2 and a 0.05 download it waits about 0.15 more; with a 0.5
		/// download it does not wait.
		/// </summary>
		private IEnumerator CoDownloadAndPlayBgm(int bgmId, float delayTime = 0f)
		{
			float time = ApplicationCore.SinceStartup;
			yield return DownloadBgm(bgmId);
			while (time + delayTime > ApplicationCore.SinceStartup)
			{
				yield return null;
			}
			ChangeBGM(bgmId);
		}

		IEnumerator LoadAndInstallBGM(string AssetName)
		{
			// Turns the asset name back into a file name, e.g. X@awb to X.awb, and skips loading
			// when that file is already present.
			string realFilename = AssetName.Replace('@', '.');
			if (!File.Exists(assetsPath + "/" + realFilename))
			{
				AssetLoader loader = AssetLoader.Create();
				yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.BGM, AssetName);
				var textAsset = loader.GetAsset<TextAsset>();
				if (!Directory.Exists(assetsPath))
				{
					Directory.CreateDirectory(assetsPath);
				}
				File.WriteAllBytes(assetsPath + "/" + realFilename, textAsset.bytes);
				loader.UnLoadAll();
			}
		}

		/// <summary>
		/// Cancels pending downloads and delayed starts before fading out.
		/// </summary>
		public void FadeOutStopBgm() {
			StopAllCoroutines();
			fadeOutStopBgm();
		}
		/// <summary>
		/// Clears the restart id even when nothing plays. When something does play, it fades via
		/// CHANGING_VOLUME with sourceId -1, so changing() ends in STOP.
		/// </summary>
		private void fadeOutStopBgm() {
			requestSourceId = -1;
			if(sourceId == -1) {
				return;
			}
			state = BgmState.BGM_CHANGING_VOLUME;
			sourceId = -1;
			requestSourceId = -1;
		}

		public bool smoothVolumeChangeEnable = true;

		/// <summary>
		/// The same id changes nothing. If a cue is already chosen, it fades first and change_bgm
		/// follows. A first request goes straight to START and sets oldSourceId so that a later
		/// stop_bgm will stop it.
		/// </summary>
		private void ChangeBGM(int id)
		{
			if(id == sourceId) {
				return;
			}else if(sourceId >=0) {
				state=BgmState.BGM_CHANGING_VOLUME;
				oldSourceId=sourceId;
			}else {	// 初回
				state=BgmState.BGM_START;
				oldSourceId=id;
			}
			sourceId=id;
		}

		public void FadeOutBGM()
		{
			FadeOutBGM(0.1f);
		}
		/// <summary>
		/// fadeout_spd is the fraction of orgVolume removed per second, so 0.1 takes about ten
		/// seconds from full level to silence.
		/// </summary>
		public void FadeOutBGM(float fadeout_spd)
		{
			state=BgmState.BGM_FADEOUT_VOLUME;
			fadeOutSpeed=fadeout_spd;
		}

		public void StopAndDeleteAllCoroutines()
		{
			StopAllCoroutines();
			StopBGM();
		}
		/// <summary>
		/// Stops at once without fading and clears both ids. requestSourceId is kept so RestartBGM
		/// can replay it.
		/// </summary>
		public void StopBGM()
		{
			if (criPlayer == null) return;
			stop_bgm();
			oldSourceId = -1;
			sourceId = -1;
			state = BgmState.BGM_WAIT;
		}

		/// <summary>
		/// Refreshes the volume first so level changes made while paused take effect.
		/// </summary>
		public void ResumeBGM()
		{
			if (criPlayer == null) return;
			UpdateVolume();
			criPlayer.Resume(CriAtomEx.ResumeMode.PlaybackOnly);
		}

		public void PauseBGM()
		{
			if (criPlayer == null) return;
			criPlayer.Pause();
		}

		/// <summary>
		/// Because StopBGM leaves sourceId at -1, this replay goes through START rather than a
		/// fade.
		/// </summary>
		public void RestartBGM()
		{
			if (criPlayer == null) return;
			ChangeBGM(requestSourceId);
		}

		public void RestartBGMDelay(float delayTime = DelayStartDuration)
		{
			StartCoroutine(CoRestartBGMDelay(delayTime));
		}

		IEnumerator CoRestartBGMDelay(float delayTime)
		{
			yield return new WaitForSeconds(delayTime);
			RestartBGM();
		}

		/// <summary>
		/// Keeps the loaded ACB when the same ACB file is requested again. For a different file,
		/// the old one is disposed and the new ACB/AWB pair is loaded from assetsPath.
		/// </summary>
		private void SetupCriFiles(BgmCriInfo bgmInfo)
		{
			if (!string.IsNullOrEmpty(currentCriFileName))
			{
				if (!currentCriFileName.Equals(bgmInfo.CriAcbFilename))
				{
					DisposeCriFiles();
				}
			}
			if (criAcb == null)
			{
				string acbPath = Path.Combine(assetsPath, bgmInfo.CriAcbFilename + ".acb");
				string awbPath = Path.Combine(assetsPath, bgmInfo.CriAwbFilename + ".awb");
				criAcb = CriAtomExAcb.LoadAcbFile(null, acbPath, awbPath);
				currentCriFileName = bgmInfo.CriAcbFilename;
			}
		}

		private void DisposeCriFiles()
		{
			if (criAcb != null)
			{
				criAcb.Dispose();
				criAcb = null;
			}
			currentCriFileName = null;
		}

		/// <summary>
		/// Unknown ids fall back to the InfoTable entry with key 2; if that is missing too, the
		/// result is null.
		/// </summary>
		private BgmCriInfo GetBgmRow(int id)
		{
			BgmCriInfo info;
			if (BgmIDs.InfoTable.TryGetValue(id, out info))
			{
				return info;
			}
			BgmIDs.InfoTable.TryGetValue(2, out info);
			return info;
		}

		IEnumerator play_start()
		{
			// Waits for the player to report Stop so that a cue still stopping does not overlap
			// the new start.
			while(criPlayer.GetStatus() != CriAtomExPlayer.Status.Stop) {
				yield return null;
			}
			UpdateVolume();

			// Set before the checks below, so RestartBGM and CurrentId see this id even when
			// nothing ends up playing.
			requestSourceId = sourceId;

			if(criPlayer != null) {
				if(!IsMute()) {
					string cueName = string.Empty;

					{
						BgmCriInfo bgmInfo = GetBgmRow(sourceId);
						if (bgmInfo != null)
						{
							SetupCriFiles(bgmInfo);
							if (criAcb != null)
							{
								if(criAcb.Exists(bgmInfo.CueName))
								{
									cueName = bgmInfo.CueName;
								}
							}
						}
					}

					// An empty cueName means the row, the ACB or the cue was missing, so playback
					// is abandoned and the ids are reset.
					if (!string.IsNullOrEmpty(cueName))
					{
						criPlayer.SetCue(criAcb, cueName);
						criPlayer.SetVoicePriority(255);
						criPlayer.Start();
						state = BgmState.BGM_PLAYING;
					}
					else
					{
						oldSourceId = -1;
						sourceId = -1;
						state = BgmState.BGM_WAIT;
					}

				}else {
					oldSourceId=-1;
					sourceId=-1;
					state=BgmState.BGM_WAIT;
				}
			}else {
				oldSourceId=-1;
				sourceId=-1;
				state=BgmState.BGM_WAIT;
			}

			// The callback runs once per start attempt, whatever the outcome, and is then cleared.
			if (onPlayed != null) {
				onPlayed();
				onPlayed = null;
			}
			yield break;
		}

		private void stop_bgm()
		{
			// After StopBGM, oldSourceId is -1, so a second stop does not call Stop again.
			if(oldSourceId >= 0) {
				if(criPlayer != null) {
					criPlayer.Stop();
				}
			}
		}


		private void playing()
		{

		}
		/// <summary>
		/// Fades at 1.2 × orgVolume per second, then restarts the current cue at full level and
		/// returns to PLAYING.
		/// </summary>
		private void playing_volume_down()
		{
			if(criPlayer == null) return;
			float vlm = criPlayer.GetParameterFloat32(CriAtomEx.Parameter.Volume);
			vlm-=orgVolume*Time.deltaTime*1.2f;
			vlm = Mathf.Max(0,vlm);
			criPlayer.SetVolume(vlm);
			if(criPlayer.GetStatus() != CriAtomExPlayer.Status.Playing || vlm <= 0) {
				criPlayer.SetVolume(orgVolume);
				criPlayer.Start();
				state=BgmState.BGM_PLAYING;
			}else {
				criPlayer.UpdateAll();
			}
		}

		/// <summary>
		/// Each step subtracts orgVolume × deltaTime × 1.2. From 0.8 with a 0.02 s fixed step, that
		/// is 0.0192 per step, reaching silence after about 0.83 s. With smooth changes off, vlm
		/// stays 0 and the switch happens on the first step.
		/// </summary>
		private void changing()
		{
			if(criPlayer == null) return;
			float vlm = 0;
			if(smoothVolumeChangeEnable) {
				vlm = criPlayer.GetParameterFloat32(CriAtomEx.Parameter.Volume);
				vlm -= orgVolume * Time.deltaTime * 1.2f;
				vlm = Mathf.Max(0,vlm);
				criPlayer.SetVolume(vlm);
				criPlayer.UpdateAll();
			}

			if(criPlayer.GetStatus() != CriAtomExPlayer.Status.Playing || vlm <= 0) {
				// A pending id moves to CHANGE; sourceId -1, as set by fadeOutStopBgm, moves to
				// STOP.
				if(sourceId >= 0) {
					state=BgmState.BGM_CHANGE;
				}else {
					state=BgmState.BGM_STOP;
				}
			}
		}

		/// <summary>
		/// Works like changing() but at fadeOutSpeed, and ends with StopBGM, which resets the ids
		/// and returns to WAIT.
		/// </summary>
		private void fadeout()
		{
			if(criPlayer != null) {
				float vlm = criPlayer.GetParameterFloat32(CriAtomEx.Parameter.Volume);
				vlm -= orgVolume * Time.deltaTime * fadeOutSpeed;
				vlm = Mathf.Max(0, vlm);
				criPlayer.SetVolume(vlm);
				if(criPlayer.GetStatus() != CriAtomExPlayer.Status.Playing || vlm <= 0) {
					StopBGM();
				}else {
					criPlayer.UpdateAll();
				}
			}
		}

		/// <summary>
		/// Stops the old cue; the next one then starts on a later step, or the handler waits if no
		/// id is pending.
		/// </summary>
		private void change_bgm()
		{
			stop_bgm();
			if(sourceId >= 0) {
				state=BgmState.BGM_START;
			}else {
				state=BgmState.BGM_WAIT;
			}
		}

		private bool RemoveAudio(AudioSource audio)
		{
			return true;
		}

		private bool IsMute(){
			if(SoundVolume.IsMuteBgm){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Affects only a playing cue; RevertVolume restores orgVolume, the level last set by
		/// UpdateVolume.
		/// </summary>
		public void ZeroVolume()
		{
			if(criPlayer != null && criPlayer.GetStatus() == CriAtomExPlayer.Status.Playing)
			{
				criPlayer.SetVolume(0);
				criPlayer.UpdateAll();
			}
		}

		public void RevertVolume()
		{
			if(criPlayer != null && criPlayer.GetStatus() == CriAtomExPlayer.Status.Playing)
			{
				criPlayer.SetVolume(orgVolume);
				criPlayer.UpdateAll();
			}
		}

		private enum BgmState
		{
			BGM_WAIT,
			BGM_START,
			BGM_LOADING,
			BGM_PLAYING,
			BGM_PLAYING_VOLUME,
			BGM_CHANGING_VOLUME,
			BGM_CHANGE,
			BGM_FADEOUT_VOLUME,
			BGM_STOP,
		}
	}
}
