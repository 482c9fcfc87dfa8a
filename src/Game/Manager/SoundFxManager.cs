/*
 * Plays music, UI, dialogue and combat sounds through AudioSource objects owned by a lazily
 * created singleton. doPlaySound is the shared path: getChannel picks or builds a source in the
 * music or effect pool, then the clip is loaded from Resources or through ResManager and played.
 * Scene music has a normal track ending in _A and a battle track ending in _B, cross-faded by
 * DOTween sequences that drive _scene_volume through volumeSetter. A separate common background
 * track fades out near its clip end and then loads the current or last requested clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zero.ZeroEngine.Base;
using UnityEngine;
using DG.Tweening;

namespace Game.Manager
{
	public class SoundFxManager
	{
		/// <summary>
		/// Channel types that select the music pool or the effect pool in getChannel,
		/// clearAudioChannels and OnSoundSettingChange.
		/// </summary>
		public const int AUDIO_CHANNEL_MUSIC = 0;
		public const int AUDIO_CHANNEL_SOUND = 1;	
		static private SoundFxManager _instance = null;
		/// <summary>
		/// The first read builds the manager and hooks PlayUISound into UIButtonSound, so button
		/// sounds go through this instance from then on.
		/// </summary>
		public static SoundFxManager instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SoundFxManager();
					UIButtonSound.PlayUISoundAction = _instance.PlayUISound;
				}
				return _instance;
			}
		}
		/// <summary>
		/// Names of skill sounds played since the last reset; doPlaySkillSoundIndeed refuses a name
		/// already listed, and clearSoundCall empties the list.
		/// </summary>
		public List<string> soundCall = new List<string>();
		public int counter;
		public bool enableSound         = true;
		public bool useLocalSound       = false;
		/// <summary>
		/// Upper bound on each pool; when a pool is full and no source is free, getChannel hands
		/// out its first entry again.
		/// </summary>
		public int MAX_CHANNEL_COUNT = 5;
		public GameObject AudioListenerObj = null;
		List<AudioSource> _soundFxList  = new List<AudioSource>();
		List<AudioSource> _musicList  = new List<AudioSource>();
		AudioSource _normalBG           = null;
		AudioSource _battleBG           = null;
		string _scene_bg_base           = null;
		/// <summary>
		/// Cross-fade position between the two scene tracks: 1 leaves only the normal track
		/// audible, 0 only the battle track.
		/// </summary>
		float _scene_volume             = 1;
		bool _in_battle                 = false;              
		Sequence switchSeq;
		/// <summary>
		/// Preloads the BGM resource with no callback, so nothing plays here.
		/// </summary>
		private SoundFxManager()
		{
			_instance = this;
			preLoadSounds();
		}
		private void preLoadSounds()
		{
			string path = "XG/Sound/bg/BGM";
			ResManager.Instance.LoadRes(path, null);
		}
		//成功播放背景音乐则返回AudioSource
		public AudioSource doPlayBG(string bg_name, float start_time)
		{
			// Background tracks loop on the music pool from the bg folder, starting at start_time
			// seconds; the source is returned at once and gets its clip whenever the load reports
			// back.
			AudioSource source = doPlaySound("bg", "bg", bg_name, true, start_time, AUDIO_CHANNEL_MUSIC);
			return source;
		}
		//---------------------------通用背景音乐管理---------------------------
		//---------------------------通用背景音乐管理---------------------------
		//---------------------------通用背景音乐管理---------------------------
		string _commonBgAudioName = "";
		AudioSource _commonBg     = null;

		const int AUDIO_STATE_WAIT_CLIP = 0;
		const int AUDIO_STATE_FADEOUT   = 1;
		/// <summary>
		/// WAIT_CLIP covers a clip that is loading or playing; FADEOUT covers FadeOutVolume
		/// lowering the volume, when new requests are only recorded.
		/// </summary>
		int _commonBgState              = AUDIO_STATE_WAIT_CLIP;
		/// <summary>
		/// Clip to load once a fade ends; set by a request during a playing clip or a fade.
		/// </summary>
		string _commonBgWaitName        = null;
		Coroutine _playBgWaitCoroutine  = null;
		float _fadeOutTime              = 0f;
		float _volume                   = 1f;

		//设置并播放背景音乐
		public AudioSource doPlayCommonBg(string bg_name, float start_time, float volume, float fadeOutTime)
		{
			// A request for the name already held does nothing. With no source yet one is made and
			// the clip loads; with a wait coroutine running, a clip is playing, so the wait is
			// stopped and the old clip fades out over fadeOutTime before the new one loads;
			// otherwise the new clip loads at once.
			if (_commonBgState == AUDIO_STATE_WAIT_CLIP)
			{
				if (bg_name != _commonBgAudioName)
				{
					_commonBgAudioName = bg_name;
					_fadeOutTime = fadeOutTime;
					_volume = volume;

					if (_commonBg == null)
					{
						// This returns null when sound is disabled: nothing loads, and the name is
						// forgotten so that asking again once sound is on plays it.
						_commonBg = GetCommonAudioSource(SoundFxManager.AUDIO_CHANNEL_MUSIC, null, volume);
						if (_commonBg == null)
							_commonBgAudioName = "";
						else
							LoadCommonAudioClip(_commonBgAudioName, fadeOutTime, volume);
					}
					else
					{
						if(_playBgWaitCoroutine != null)
						{
							CoroutineMgr.instance.StopCoroutines(_playBgWaitCoroutine);
							_commonBgState = AUDIO_STATE_FADEOUT;
							_playBgWaitCoroutine = null;
							_commonBgWaitName = bg_name;
							CoroutineMgr.instance.StartCorountine(FadeOutVolume(fadeOutTime));
						}
						else
						{
							LoadCommonAudioClip(_commonBgAudioName, fadeOutTime, volume);
						}
					}
				}
			}
			else if (_commonBgState == AUDIO_STATE_FADEOUT)
			{
				// During a fade only the last request is kept; FadeOutVolume loads it once the
				// fade finishes, so it is also the current name.
				_commonBgAudioName = bg_name;
				_commonBgWaitName = bg_name;
				_fadeOutTime = fadeOutTime;
				_volume = volume;
			}

			return _commonBg;
		}

		/// <summary>
		/// This polls every frame until playback reaches `time`, then runs the fade and ends.
		/// </summary>
		IEnumerator WaitForFadeOut(float time, float deltaTime)
		{
			while (true)
			{
				// Reads _commonBg.time, so the source must stay alive while this runs.
				if (_commonBg.time >= time)
				{
					_commonBgState = AUDIO_STATE_FADEOUT;
					yield return CoroutineMgr.instance.StartCorountine(FadeOutVolume(deltaTime));
					yield break;
				}

				yield return null;
			}
		}

		IEnumerator FadeOutVolume(float deltaTime)
		{
			float time = Time.time;
			float volume = _commonBg.volume;
			// Volume falls linearly from its start value; for example from 0.8 over 5 s it is 0.4
			// after 2.5 s.
			while (Time.time - time <= deltaTime)
			{
				_commonBg.volume = Mathf.Lerp(volume, 0f, (Time.time - time)/deltaTime);
				yield return null;
			}
			// Back to WAIT_CLIP before loading, so requests made after this point are handled
			// normally.
			_commonBgState = AUDIO_STATE_WAIT_CLIP;
			// With no waiting name the same track loads again from the start, so a track keeps
			// repeating with a fade at each end.
			if (_commonBgWaitName == null)
			{
				LoadCommonAudioClip(_commonBgAudioName, _fadeOutTime, _volume);
			}
			else
			{
				LoadCommonAudioClip(_commonBgWaitName, _fadeOutTime, _volume);
			}
		}

		AudioSource GetCommonAudioSource(int channelType, GameObject audioSourceObj, float volume)
		{
			// Returns null while sound is disabled, and doPlayCommonBg then keeps no name.
			if (!enableSound)
			{
				return null;
			}
			AudioSource ch = getChannel(channelType, audioSourceObj);
			ch.volume = volume;
			return ch;
		}

		void LoadCommonAudioClip(string clipName, float fadeOutTime, float volume)
		{
			// Silenced first so the previous clip is not heard while the new one loads; a failed
			// load leaves the source silent.
			_commonBg.volume = 0;
			ResManager.LoadFinished cb = delegate (LoadResult result) {
				if (result.item != null)
				{
					_commonBg.clip = result.item.res as AudioClip;
					_commonBg.time = 0;
					_commonBg.volume = volume;
					_commonBg.Play();
					SetupWaitCoroutine(fadeOutTime);
				}
			};

			if (useLocalSound)
			{
				_commonBg.clip = Resources.Load("XG/Sound/bg/" + clipName) as AudioClip;
				_commonBg.time = 0;
				_commonBg.volume = volume;
				_commonBg.Play();
				SetupWaitCoroutine(fadeOutTime);
			}
			else
			{
				string path = String.Format("XG/Sound/{0}/{1}", "bg", clipName);
				ResManager.Instance.LoadRes(path, cb);
			}
		}

		void SetupWaitCoroutine(float fadeOutTime)
		{
			// Fade starts fadeOutTime before the clip ends: a 120 s clip with fadeOutTime 5 waits
			// until playback reaches 115 s. If fadeOutTime is not shorter than the clip, no wait
			// is set and the clip gets no fade.
			float waitTime = _commonBg.clip.length - fadeOutTime;
			if (waitTime > 0)
				_playBgWaitCoroutine = CoroutineMgr.instance.StartCorountine(WaitForFadeOut(waitTime, fadeOutTime));
		}

		//---------------------------UI音效播放---------------------------
		//---------------------------UI音效播放---------------------------
		//---------------------------UI音效播放---------------------------
		float _uiSoundVolume            = 0.25f;
		AudioSource _uiSound            = null;
		/// <summary>
		/// Setting it also changes the live UI source at once; later UI clips start at this volume.
		/// </summary>
		public float UISoundVolume
		{
			set
			{
				_uiSoundVolume = value;
				if (_uiSound != null)
					_uiSound.volume = value;
			}
			get
			{
				return _uiSoundVolume;
			}
		}
		public void PlayUISound(string clipName)
		{
			// Nothing plays when the Lua function's first return value is the string "0".
			var retTable = LuaScriptMgr.Instance.CallLuaFunction("UserCenterModel.IsSoundEffectAble");
			if (retTable[0] as string == "0")
				return;
			// One shared source parented to AudioListenerObj, so each UI sound cuts off the one
			// before it.
			if (_uiSound == null)
			{
				_uiSound = new GameObject("uisound").AddComponent<AudioSource>();
				_uiSound.transform.SetParent(AudioListenerObj.transform);
				_uiSound.transform.localPosition = Vector3.zero;
				_uiSound.rolloffMode = AudioRolloffMode.Linear;
				_uiSound.maxDistance = 25;
				_uiSound.minDistance = 3;
			}
			// Kept silent until the new clip has loaded and starts.
			_uiSound.volume = 0;

			ResManager.LoadFinished cb = delegate (LoadResult result) {
				if (result.item != null)
				{
					_uiSound.clip = result.item.res as AudioClip;
					_uiSound.time = 0;
					_uiSound.volume = UISoundVolume;
					_uiSound.Play();
				}
			};
			if (useLocalSound)
			{
				_uiSound.clip = Resources.Load("XG/Sound/combat/" + clipName) as AudioClip;
				_uiSound.time = 0;
				_uiSound.volume = UISoundVolume;
				_uiSound.Play();
			}
			else
			{
				// UI clips come from the combat folder.
				string path = String.Format("XG/Sound/{0}/{1}", "combat", clipName);
				ResManager.Instance.LoadRes(path, cb);
			}
		}

		float _dialogueSoundVolume            = 0.25f;
		AudioSource _dialogueSound            = null;
		/// <summary>
		/// Setting it also changes the live dialogue source at once.
		/// </summary>
		public float DialogueSoundVolume
		{
			set
			{
				_dialogueSoundVolume = value;
				if (_dialogueSound != null)
					_dialogueSound.volume = value;
			}
			get
			{
				return _dialogueSoundVolume;
			}
		}
		/// <summary>
		/// Works like PlayUISound with its own single source, but without the Lua check, so
		/// dialogue plays whatever that setting says.
		/// </summary>
		public void PlayDialogueSound(string clipName)
		{
			if (_dialogueSound == null)
			{
				_dialogueSound = new GameObject("dialoguesound").AddComponent<AudioSource>();
				_dialogueSound.transform.SetParent(AudioListenerObj.transform);
				_dialogueSound.transform.localPosition = Vector3.zero;
				_dialogueSound.rolloffMode = AudioRolloffMode.Linear;
				_dialogueSound.maxDistance = 25;
				_dialogueSound.minDistance = 3;
			}
			_dialogueSound.volume = 0;

			ResManager.LoadFinished cb = delegate (LoadResult result) {
				if (result.item != null)
				{
					_dialogueSound.clip = result.item.res as AudioClip;
					_dialogueSound.time = 0;
					_dialogueSound.volume = DialogueSoundVolume;
					_dialogueSound.Play();
				}
			};
			if (useLocalSound)
			{
				_dialogueSound.clip = Resources.Load("XG/Sound/combat/" + clipName) as AudioClip;
				_dialogueSound.time = 0;
				_dialogueSound.volume = DialogueSoundVolume;
				_dialogueSound.Play();
			}
			else
			{
				string path = String.Format("XG/Sound/{0}/{1}", "combat", clipName);
				ResManager.Instance.LoadRes(path, cb);
			}
		}

		//---------------------------背景音乐管理---------------------------
		//---------------------------背景音乐管理---------------------------
		//---------------------------背景音乐管理---------------------------
		float volumeGetter()
		{
			return _scene_volume;
		}

		/// <summary>
		/// This is the DOTween setter for the cross-fade, where _scene_volume runs from 0 to 1. It
		/// is scaled by maxVolume, and battle gets the complement. For example, at 0.3 normal gets
		/// 0.3 and battle gets 0.7.
		/// </summary>
		void volumeSetter(float volume)
		{
			_scene_volume = volume;
			float maxVolume = 1;
			if (_normalBG != null)
			{
				_normalBG.volume = _scene_volume * maxVolume;
			}
			if (_battleBG != null)
			{
				_battleBG.volume = (1 - _scene_volume) * maxVolume;
			}
		}
		//重新播放背景音乐（包含战斗与非战斗的两个背景音乐）
		const float SCENE_FADE_OUT = 0;
		/// <summary>
		/// Fade targets for _scene_volume and times in seconds: a new scene track fades in over 5
		/// s, a battle switch or scene change takes 3 s.
		/// </summary>
		const float SCENE_FADE_IN = 1;
		const float SCENE_FADE_TIME = 5;
		const float SCENE_SWITCH_TIME = 3;
		void killDoTween()
		{
		}
		/// <summary>
		/// Replaces the normal track from its start with no fade and leaves the battle track as it
		/// is.
		/// </summary>
		void forceStartSceneBG()
		{
			AudioSource audioSource = doPlayBG(_scene_bg_base + "_" + "A", 0);
			if (_normalBG != null)
			{
				_normalBG.Stop();
				GameObject.Destroy(_normalBG.gameObject);
			}
			_normalBG = audioSource;
			if (_normalBG == null)
			{
				return;
			}
			_normalBG.volume = 0;
			_scene_volume = 0;

			bool justOpen = false;
			if (justOpen)
			{
				_normalBG.Pause();
			}
			else
			{
				_normalBG.volume = 100;
			}
		}
		/// <summary>
		/// Set when a new normal track was not yet playing as startSceneBG ended; doPlaySound's
		/// load callback then starts the 5 s fade-in and clears it.
		/// </summary>
		bool startFade = false;
		/// <summary>
		/// Starts the scene's _A track from zero at volume 0, drops both old tracks, then fades
		/// _scene_volume up to 1. If the clip is already playing, as with Resources loading, the
		/// fade starts here; otherwise the load callback starts it.
		/// </summary>
		void startSceneBG()
		{
			AudioSource audioSource = doPlayBG(_scene_bg_base + "_" + "A", 0);
			if (_normalBG != null)
			{
				_normalBG.Stop();
				GameObject.Destroy(_normalBG.gameObject);
			}
			// The old scene's battle track goes too, so the next battle loads this scene's one.
			if (_battleBG != null)
			{
				_battleBG.Stop();
				GameObject.Destroy(_battleBG.gameObject);
				_battleBG = null;
			}
			_normalBG = audioSource;
			if (_normalBG == null)
			{
				return;
			}
			_normalBG.volume = 0;
			_scene_volume = 0;

			bool justOpen = false;
			if (justOpen)
			{
				_normalBG.Pause();
			}
			else
			{
				if (_normalBG.isPlaying)
				{
					killDoTween();
					switchSeq = DOTween.Sequence();
					switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, SCENE_FADE_IN, SCENE_FADE_TIME));
					startFade = false;
				}
				else
				{
					startFade = true;
				}
			}
		}
		/// <summary>
		/// With a normal track playing, a new base name fades _scene_volume to 0 over 3 s and then
		/// calls startSceneBG; the same name does nothing. With no normal track the scene starts at
		/// once.
		/// </summary>
		public void changeSceneBG(string scene_bg_base)
		{
			if (_normalBG != null)
			{
				if (scene_bg_base != _scene_bg_base)
				{
					_scene_bg_base = scene_bg_base;
					killDoTween();
					switchSeq = DOTween.Sequence();
					switchSeq.id = "changeSceneBG";
					switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, SCENE_FADE_OUT, SCENE_SWITCH_TIME));
					switchSeq.OnComplete(startSceneBG);
				}
			}
			else
			{
				_scene_bg_base = scene_bg_base;
				startSceneBG();
			}
		}
		/// <summary>
		/// Runs when a switch fade ends and pauses whichever track that fade left silent.
		/// </summary>
		void switchEndCheck()
		{
			if (_in_battle)
			{
				if (_normalBG != null)
				{
					_normalBG.Pause();
				}
			}
			else
			{
				if (_battleBG != null)
				{
					_battleBG.Pause();
				}
			}
		}
		/// <summary>
		/// Entering battle starts or syncs the _B track to the normal track's playback time, then
		/// fades _scene_volume to 0; leaving battle does the mirror image and fades back to 1. For
		/// example, with the normal track at 42.5 s the battle track starts at 42.5 s, so the music
		/// stays in step across the switch.
		/// </summary>
		public void switchBGState(bool in_battle, bool force = false)
		{
			// Dropping a pending scene fade-in stops the load callback from later tweening back to
			// 1 over this switch.
			startFade = false;
			if (_in_battle == in_battle && !force)
			{
				return;
			}
			_in_battle = in_battle;

			bool justOpen = false;

			if (_in_battle)
			{
				if (_battleBG == null)
				{
					if (_normalBG == null)
					{
						_battleBG = doPlayBG(_scene_bg_base + "_" + "B", 0);
					}
					else
					{
						_battleBG = doPlayBG(_scene_bg_base + "_" + "B", _normalBG.time);
					}
					if (_battleBG != null)
					{
						// Starts silent; volumeSetter raises it as the fade lowers _scene_volume.
						_battleBG.volume = 0;
						if (justOpen)
						{
							_battleBG.Pause();
						}
					}
				}
				else
				{
					if (_normalBG != null)
					{
						_battleBG.time = _normalBG.time;
					}
					if (justOpen)
					{
						_battleBG.Pause();
					}
					else if (!_battleBG.isPlaying)//播放下背景音乐
					{
						_battleBG.Play();
					}
				}
				if (!justOpen)
				{
					// A forced switch skips the fade: the battle track is at full volume at once
					// and the inactive track is paused.
					if (force)
					{
						volumeSetter(SCENE_FADE_OUT);
						switchEndCheck();
					}
					else
					{
						killDoTween();
						switchSeq = DOTween.Sequence();
						switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, SCENE_FADE_OUT, SCENE_SWITCH_TIME));
						switchSeq.OnComplete(switchEndCheck);
					}
				}

			}
			else
			{
				if (_normalBG == null)
				{
					if (_battleBG == null)
					{
						_normalBG = doPlayBG(_scene_bg_base + "_" + "A", 0);
					}
					else
					{
						_normalBG = doPlayBG(_scene_bg_base + "_" + "A", _battleBG.time);
					}
					if (_normalBG != null)
					{
						_normalBG.volume = 0;
						if (justOpen)
						{
							_normalBG.Pause();
						}
					}
				}
				else
				{
					if (_battleBG != null)
					{
						_normalBG.time = _battleBG.time;
					}
					if (justOpen)
					{
						_normalBG.Pause();
					}
					else if (!_normalBG.isPlaying)
					{
						_normalBG.Play();
					}
				}
				// Leaving battle always fades, even when forced.
				if (!justOpen)
				{
					killDoTween();
					switchSeq = DOTween.Sequence();
					switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, SCENE_FADE_IN, SCENE_SWITCH_TIME));
					switchSeq.OnComplete(switchEndCheck);
				}

			}
		}

		/// <summary>
		/// The list empties on every third call: counter goes 1, 2, then 3, which resets it to 0
		/// and clears the names.
		/// </summary>
		public void clearSoundCall()
		{
			counter++;
			if (counter > 2)
			{
				counter = 0;
				soundCall.Clear();
			}
		}

		public GameObject doPlaySkillSoundIndeed(string name, GameObject audioSource)
		{
			// A name is recorded before playing, so it stays blocked until the next reset even
			// when sound is disabled or no source is returned.
			if (soundCall.IndexOf(name) != -1)
			{
				return null;
			}
			else
			{
				soundCall.Add(name);
			}
			AudioSource ch = doPlaySound(string.Empty, "combat", name, false, 0, AUDIO_CHANNEL_SOUND, audioSource);
			if (ch == null)
			{
				return null;
			}
			return ch.gameObject;
		}
		/// <summary>
		/// The volume is set right after the source is taken; the load callback does not change
		/// volume, so this value holds when the clip starts.
		/// </summary>
		public GameObject doPlayXGSound(string name, GameObject audioSource, float volume)
		{
			AudioSource ch = doPlaySound(string.Empty, "combat", name, false, 0, AUDIO_CHANNEL_SOUND, audioSource);
			if (ch == null)
			{
				return null;
			}
			ch.volume = volume;
			return ch.gameObject;
		}
		/// <summary>
		/// Without a volume, a reused source given its own parent object keeps whatever volume it
		/// had before.
		/// </summary>
		public GameObject doPlayXGSound(string name, GameObject audioSource)
		{
			AudioSource ch = doPlaySound(string.Empty, "combat", name, false, 0, AUDIO_CHANNEL_SOUND, audioSource);
			if (ch == null)
			{
				return null;
			}
			return ch.gameObject;
		}
		/// <summary>
		/// Any type other than music or sound clears both pools.
		/// </summary>
		public void clearAudioChannels(int type)
		{
			if (type == AUDIO_CHANNEL_MUSIC)
			{
				foreach (AudioSource ch in _musicList)
				{
					if (ch != null)
					{
						GameObject.Destroy(ch.gameObject);
					}
				}
				_musicList.Clear();
			}
			else if (type == AUDIO_CHANNEL_SOUND)
			{
				foreach (AudioSource ch in _soundFxList)
				{
					if (ch != null)
					{
						GameObject.Destroy(ch.gameObject);
					}
				}
				_soundFxList.Clear();
			}
			else
			{
				clearAudioChannels();
			}
		}
		public void clearAudioChannels()
		{
			foreach (AudioSource ch in _soundFxList)
			{
				if (ch != null)
				{
					GameObject.Destroy(ch.gameObject);
				}
			}
			_soundFxList.Clear();
			foreach (AudioSource ch in _musicList)
			{
				if (ch != null)
					GameObject.Destroy(ch.gameObject);
			}
			_musicList.Clear();
		}
		/// <summary>
		/// With justVol each live source in the chosen pool only gets its volume reset. Otherwise
		/// effect sources also play again while the normal track is not playing, and for music a
		/// forced switchBGState then rebuilds the tracks for the current battle state.
		/// </summary>
		public void OnSoundSettingChange(int type, bool justVol = false)
		{
			List<AudioSource> _audioSourceList = null;
			if (type == AUDIO_CHANNEL_MUSIC)
			{
				_audioSourceList = _musicList;
			}
			else if (type == AUDIO_CHANNEL_SOUND)
			{
				_audioSourceList = _soundFxList;
			}
			bool justOpen = false;
			float maxVolume = 100;
			foreach (AudioSource ch in _audioSourceList)
			{
				if (ch == null)
				{
					continue;
				}
				if (justVol)
				{
					ch.volume = maxVolume;
				}
				else if (justOpen)
				{
					if (ch != null)
					{
						if (type == AUDIO_CHANNEL_MUSIC)
						{
							//改成暂停游戏背景音乐，英雄再照扫
							ch.Pause();
						}
						else
						{
							ch.Stop();
							GameObject.Destroy(ch.gameObject);
						}

					}
				}
				else
				{
					ch.volume = maxVolume;
					if (type != AUDIO_CHANNEL_MUSIC)
					{
						//如果这时候背景音换了，要暂停一下
						if (_normalBG == null || !_normalBG.isPlaying)
						{
							ch.Play();
						}
					}
				}
			}

			if (type == AUDIO_CHANNEL_MUSIC && !justVol)
			{
				switchBGState(_in_battle, true);
			}
		}

		/// <summary>
		/// Returns null when sound is disabled or no source is free. des is not read. With
		/// Resources the clip plays before returning; otherwise the callback plays it later,
		/// ignoring a failed load.
		/// </summary>
		public AudioSource doPlaySound(string des, string path, string clipName, bool isLoop, float start_time = 0, int channelType = AUDIO_CHANNEL_SOUND, GameObject audioSourceObj = null)
		{
			if (!enableSound)
			{
				return null;
			}

			bool isExsit = false;

			if (isExsit)
			{
				return null;
			}

			AudioSource ch = getChannel(channelType, audioSourceObj);
			if (ch == null)
			{
				return null;
			}

			ResManager.LoadFinished cb = delegate (LoadResult result) {
				if (result.item != null)
				{
					// The source may have been destroyed, for example by clearAudioChannels,
					// before the load reports back.
					if (ch == null)
					{
						XLogger.Warning("No more sound channel!");
						return;
					}
					ch.clip = result.item.res as AudioClip;
					ch.loop = isLoop;
					ch.playOnAwake = false;
					ch.time = start_time;
					ch.Play();

					// A music track that startSceneBG found not yet playing starts its fade-in
					// here, once it really plays.
					if (channelType == AUDIO_CHANNEL_MUSIC && startFade)
					{
						killDoTween();
						ch.volume = 0;
						switchSeq = DOTween.Sequence();
						switchSeq.Append(DOTween.To(volumeGetter, volumeSetter, SCENE_FADE_IN, SCENE_FADE_TIME));
						startFade = false;
					}
				}
			};
			if (useLocalSound)
			{
				ch.clip = Resources.Load("XG/Sound/" + path + "/" + clipName) as AudioClip;
				ch.loop = isLoop;
				ch.playOnAwake = false;
				ch.time = start_time;
				ch.Play();
			}
			else
			{
				string fullPath = String.Format("XG/Sound/{0}/{1}", path, clipName);
				ResManager.Instance.LoadRes(fullPath, cb);
			}
			return ch;
		}
		/// <summary>
		/// Scans the pool from the end, dropping destroyed entries. A source on an inactive object
		/// is taken first and moved; for effects an idle source also counts. Active music sources
		/// are never reused while the pool has room, so each track keeps its own. New sources are
		/// named by pool and index, such as sound_fx3, and use linear rolloff between 3 and 25
		/// units.
		/// </summary>
		AudioSource getChannel(int channelType, GameObject audioSourceObj)
		{
			AudioSource ch = null;
			List<AudioSource> chList = null;
			string name = string.Empty;
			if (channelType == AUDIO_CHANNEL_MUSIC)
			{
				chList = _musicList;
				name = "music";
			}
			else if (channelType == AUDIO_CHANNEL_SOUND)
			{
				chList = _soundFxList;
				name = "sound_fx";
			}
			int count = chList.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				AudioSource ach = chList[i];
				if (ach == null)
				{
					chList.RemoveAt(i);
					continue;
				}
				if (!ach.gameObject.activeInHierarchy)
				{
					ch = ach;
					// A source under an inactive object cannot play, so the channel moves to the
					// object that asks for it.
					ch.transform.SetParent(audioSourceObj == null ? AudioListenerObj.transform : audioSourceObj.transform, false);
					break;
				}
				else if (channelType != AUDIO_CHANNEL_MUSIC && !ach.isPlaying)
				{
					ch = ach;
					break;
				}
			}
			if (ch == null)
			{
				if (chList.Count >= MAX_CHANNEL_COUNT)//超过最大数量，那么就直接复用第一个，会把之前的停掉从头播
				{
					ch = chList[0];
				}
				else
				{
					GameObject go = new GameObject(name + chList.Count);
					ch = go.AddComponent<AudioSource>();
					if (audioSourceObj == null)
					{
						go.transform.SetParent(AudioListenerObj.transform);
					}
					else
					{
						go.transform.SetParent(audioSourceObj.transform);
					}

					go.transform.localPosition = Vector3.zero;
					ch.rolloffMode = AudioRolloffMode.Linear;
					ch.maxDistance = 25;
					ch.minDistance = 3;
					chList.Add(ch);
				}
			}
			if (ch != null)
			{
				float maxVolume = 100;
				// Only sources without their own parent object are recentred and given the volume
				// here; the others keep their place and volume.
				if (audioSourceObj == null)
				{
					ch.transform.localPosition = Vector3.zero;
					ch.GetComponent<AudioSource>().volume = maxVolume;
				}
			}
			return ch;
		}
	}
}
