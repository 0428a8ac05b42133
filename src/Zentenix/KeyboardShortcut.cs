/*
 * Holds a table that maps every Key value to a KeyBinding, which pairs a description and hotkey
 * label with a predicate that polls Unity's Input on the current frame. The table is built by a
 * field initializer when the component is created. Awake records the component in a static field
 * and OnDestroy clears it. Most predicates use GetKeyDown, so they report true only on the frame a
 * key goes down, and several add a GetKey check on a modifier to tell variants of the same key
 * apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix
{
	public class KeyboardShortcut : MonoBehaviour
	{
		/// <summary>
		/// Unity never serializes static fields, so this value is shared across scenes rather than
		/// stored per component.
		/// </summary>
		[NonSerialized]
		public static bool isEnable = true;

		/// <summary>
		/// Every value listed here has exactly one entry in keyBinding, so a new value needs its
		/// own entry there.
		/// </summary>
		public enum Key
		{
			GameSpeedUp,
			GameSpeedDown,
			GameSpeedTinyUp,
			GameSpeedTinyDown,
			Profile,
			QualitySettingUp,
			QualitySettingDown,
			SceneNext,
			ScenePrev,
			SceneReplay,
			SceneInningLast,
			SceneLast,
			Idel,
			Hit,
			HR,
			TinyResult,
			AlwaysTinyResult,
			SceneLoop,
			GallerySpawn,
			DebugCamera,
			FixedCameraPattern,
			IncreaseCameraPattern,
			ScreenShot,
			NamePlate,
			Pause,
			Mute,
			CameraProfile,
			SaveLog,
			SaveAssetLog,
			StopWatchWindow,
			UniformEdit,
			UniformHelmet,
			UniformLog,
			DispSoundInfo,
			HidePlayerVS,
			BallProfile,
			ShowFixSeconds
		}
		/// <summary>
		/// The hotkey and description strings are labels only and func alone decides whether the
		/// shortcut fired, so a changed binding must update both to keep them in step.
		/// </summary>
		private class KeyBinding
		{
			public string description;
			public string hotkey;
			public Func<bool> func;
			public KeyBinding(string d, string h, Func<bool> f)
			{
				this.description = d;
				this.hotkey = h;
				this.func = f;
			}
		}
		private static KeyboardShortcut instance;
		/// <summary>
		/// The collection initializer calls Add for each pair, so repeating a Key here throws
		/// ArgumentException when the component is constructed.
		/// </summary>
		private Dictionary<KeyboardShortcut.Key, KeyboardShortcut.KeyBinding> keyBinding = new Dictionary<KeyboardShortcut.Key, KeyboardShortcut.KeyBinding>
		{
			{
				KeyboardShortcut.Key.GameSpeedUp,
				new KeyboardShortcut.KeyBinding("GameSpeed +0.5", "Key UpArrow", delegate
				{
					// Requires LeftControl to be up, so Ctrl+Up reaches only GameSpeedTinyUp and
					// the two never fire together.
					return !Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.UpArrow);
				})
			},

			{
				KeyboardShortcut.Key.GameSpeedDown,
				new KeyboardShortcut.KeyBinding("GameSpeed -0.5", "Key DownArrow", delegate
				{
					return !Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.DownArrow);
				})
			},

			{
				KeyboardShortcut.Key.GameSpeedTinyUp,
				new KeyboardShortcut.KeyBinding("GameSpeed +0.1", "Ctrl + Key UpArrow", delegate
				{
					return Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.UpArrow);
				})
			},

			{
				KeyboardShortcut.Key.GameSpeedTinyDown,
				new KeyboardShortcut.KeyBinding("GameSpeed -0.1", "Ctrl + Key DownArrow", delegate
				{
					// Requires LeftControl held, the mirror of GameSpeedDown's check.
					return Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.DownArrow);
				})
			},

			{
				KeyboardShortcut.Key.Profile,
				new KeyboardShortcut.KeyBinding("Profile", "Key F6", delegate
				{
					return Input.GetKeyDown(KeyCode.F6);
				})
			},

			{
				KeyboardShortcut.Key.QualitySettingUp,
				new KeyboardShortcut.KeyBinding("QualitySetting Up", "Key Q", delegate
				{
					return Input.GetKeyDown(KeyCode.Q);
				})
			},

			{
				KeyboardShortcut.Key.QualitySettingDown,
				new KeyboardShortcut.KeyBinding("QualitySetting Down", "Key W", delegate
				{
					return Input.GetKeyDown(KeyCode.W);
				})
			},

			{
				KeyboardShortcut.Key.SceneNext,
				new KeyboardShortcut.KeyBinding("Scene Next", "Key RightArrow", delegate
				{
					// Excludes LeftShift and LeftControl, so Shift+Right (SceneInningLast) and
					// Ctrl+Right (SceneLast) do not also advance one scene. Right-side modifiers
					// are not checked.
					return !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.RightArrow);
				})
			},

			{
				KeyboardShortcut.Key.ScenePrev,
				new KeyboardShortcut.KeyBinding("Scene Prev", "Key LeftArrow", delegate
				{
					// Has no modifier check, so LeftArrow fires with or without Shift or Ctrl
					// held.
					return Input.GetKeyDown(KeyCode.LeftArrow);
				})
			},

			{
				KeyboardShortcut.Key.SceneInningLast,
				new KeyboardShortcut.KeyBinding("Scene LastInning", "Shift + Key RightArrow", delegate
				{
					return Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.RightArrow);
				})
			},

			{
				KeyboardShortcut.Key.SceneLast,
				new KeyboardShortcut.KeyBinding("Scene Last", "Ctrl + Key RightArrow", delegate
				{
					return Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.RightArrow);
				})
			},

			{
				KeyboardShortcut.Key.SceneReplay,
				new KeyboardShortcut.KeyBinding("Scene Replay", "Key D", delegate
				{
					return Input.GetKeyDown(KeyCode.D);
				})
			},

			{
				KeyboardShortcut.Key.Idel,
				new KeyboardShortcut.KeyBinding("Gallery Idel", "L Alt + Key 1", delegate
				{
					// LeftAlt must already be held (GetKey) when the digit goes down (GetKeyDown),
					// so pressing 1 and then Alt does nothing.
					return Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Alpha1);
				})
			},

			{
				KeyboardShortcut.Key.Hit,
				new KeyboardShortcut.KeyBinding("Gallery Hit", "L Alt + Key 2", delegate
				{
					return Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Alpha2);
				})
			},

			{
				KeyboardShortcut.Key.HR,
				new KeyboardShortcut.KeyBinding("Gallery HR", "L Alt + Key 3", delegate
				{
					return Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Alpha3);
				})
			},

			{
				KeyboardShortcut.Key.TinyResult,
				new KeyboardShortcut.KeyBinding("Toggle TinyResult", "Key R", delegate
				{
					// Excludes LeftShift, so Shift+R reaches only AlwaysTinyResult.
					return !Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R);
				})
			},

			{
				KeyboardShortcut.Key.AlwaysTinyResult,
				new KeyboardShortcut.KeyBinding("Always TinyResult", "Ctrl + Key R", delegate
				{
					// Fires when LeftShift is held and R goes down; the hotkey text plays no part
					// in this check.
					return Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R);
				})
			},

			{
				KeyboardShortcut.Key.SceneLoop,
				new KeyboardShortcut.KeyBinding("Set LoopMode", "Key L", delegate
				{
					return Input.GetKeyDown(KeyCode.L);
				})
			},

			{
				KeyboardShortcut.Key.GallerySpawn,
				new KeyboardShortcut.KeyBinding("Gallery Spawn", "Key G", delegate
				{
					return Input.GetKeyDown(KeyCode.G);
				})
			},

			{
				KeyboardShortcut.Key.DebugCamera,
				new KeyboardShortcut.KeyBinding("Set DebugCamera", "Key C", delegate
				{
					return Input.GetKeyDown(KeyCode.C);
				})
			},

			{
				KeyboardShortcut.Key.ScreenShot,
				new KeyboardShortcut.KeyBinding("ScreenShot", "Key V", delegate
				{
					// Uses GetKey rather than GetKeyDown, so this returns true on every frame V is
					// held, not just the first.
					return Input.GetKey(KeyCode.V);
				})
			},

			{
				KeyboardShortcut.Key.NamePlate,
				new KeyboardShortcut.KeyBinding("Toggle NamePlate", "Key N", delegate
				{
					return Input.GetKeyDown(KeyCode.N);
				})
			},

			{
				KeyboardShortcut.Key.Pause,
				new KeyboardShortcut.KeyBinding("Pause", "Key P", delegate
				{
					return Input.GetKeyDown(KeyCode.P);
				})
			},

			{
				KeyboardShortcut.Key.Mute,
				new KeyboardShortcut.KeyBinding("Mute", "Key M", delegate
				{
					return Input.GetKeyDown(KeyCode.M);
				})
			},

			{
				KeyboardShortcut.Key.CameraProfile,
				new KeyboardShortcut.KeyBinding("Camera Profile", "Key F8", delegate
				{
					return Input.GetKeyDown(KeyCode.F8);
				})
			},

			{
				KeyboardShortcut.Key.FixedCameraPattern,
				new KeyboardShortcut.KeyBinding("FixedCameraPattern", "Key F9", delegate
				{
					return Input.GetKeyDown(KeyCode.F9);
				})
			},

			{
				KeyboardShortcut.Key.IncreaseCameraPattern,
				new KeyboardShortcut.KeyBinding("IncreaseCameraPattern", "Key F10", delegate
				{
					return Input.GetKeyDown(KeyCode.F10);
				})
			},

			{
				KeyboardShortcut.Key.HidePlayerVS,
				new KeyboardShortcut.KeyBinding("Hide PlayerVS", "Key F1", delegate
				{
					// F1 is also polled by UniformEdit, so one press makes both predicates true.
					// The same holds for F8 (CameraProfile, UniformHelmet) and F9
					// (FixedCameraPattern, UniformLog).
					return Input.GetKeyDown(KeyCode.F1);
				})
			},

			{
				KeyboardShortcut.Key.BallProfile,
				new KeyboardShortcut.KeyBinding("Ball Profile", "Key F7", delegate
				{
					return Input.GetKeyDown(KeyCode.F7);
				})
			},

			{
				KeyboardShortcut.Key.ShowFixSeconds,
				new KeyboardShortcut.KeyBinding("ShowFixSeconds", "LShift + Key T", delegate
				{
					// LeftShift must be held, so T alone matches nothing in this table.
					return Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.T);
				})
			},
			{
				KeyboardShortcut.Key.SaveLog,
				new KeyboardShortcut.KeyBinding("Save Log", "Key F3", delegate
				{
					return Input.GetKeyDown(KeyCode.F3);
				})
			},

			{
				KeyboardShortcut.Key.StopWatchWindow,
				new KeyboardShortcut.KeyBinding("StopWatchWindow", "Key F4", delegate
				{
					return Input.GetKeyDown(KeyCode.F4);
				})
			},

			{
				KeyboardShortcut.Key.DispSoundInfo,
				new KeyboardShortcut.KeyBinding("Display SE Info", "Key F5", delegate
				{
					return Input.GetKeyDown(KeyCode.F5);
				})
			},

			{
				KeyboardShortcut.Key.SaveAssetLog,
				new KeyboardShortcut.KeyBinding("Save AssetLog", "Key F12", delegate
				{
					return Input.GetKeyDown(KeyCode.F12);
				})
			},

			{
				KeyboardShortcut.Key.UniformEdit,
				new KeyboardShortcut.KeyBinding("Uniform Edit", "Key F1", delegate
				{
					return Input.GetKeyDown(KeyCode.F1);
				})
			},

			{
				KeyboardShortcut.Key.UniformHelmet,
				new KeyboardShortcut.KeyBinding("Uniform Helmet", "Key F8", delegate
				{
					return Input.GetKeyDown(KeyCode.F8);
				})
			},

			{
				KeyboardShortcut.Key.UniformLog,
				new KeyboardShortcut.KeyBinding("Uniform Log", "Key F9", delegate
				{
					return Input.GetKeyDown(KeyCode.F9);
				})
			}
		};

		private void Awake()
		{
			// Each Awake overwrites the static reference, so with several components the last one
			// awakened is stored.
			KeyboardShortcut.instance = this;
		}

		private void Start()
		{
		}

		private void Update()
		{
		}

		private void OnDestroy()
		{
			// Sets the reference to null whichever component is currently stored.
			KeyboardShortcut.instance = null;
		}

		private bool InvokeInternal(KeyboardShortcut.Key key)
		{
			return this.keyBinding.ContainsKey(key) && this.keyBinding[key].func();
		}

		public static bool Invoke(KeyboardShortcut.Key key)
		{
			return false;
		}
	}
}
