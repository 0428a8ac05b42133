using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
/// <summary>
/// Graphics settings window.
/// </summary>
public class GraphicsSettingsWindow : AppUIWindow {
	// Target frame rate.
	private const int FrameRateMin = 30;
	private const int FrameRateMax = 60;
	private const int DefaultFrameRate = 60;

	// Graphics Settings.
	UIToggle qualityLow;
	UIToggle qualityMiddle;
	UIToggle qualityHigh;

	// Target Frame Rate.
	UISlider gameTargetFrameRate;
	UISlider menuTargetFrameRate;

	/// <summary>
	/// Constructor.
	/// </summary>
	public GraphicsSettingsWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true) {
		InitializeUI();
	}

	/// <summary>
	/// Initialize user interface.
	/// </summary>
	void InitializeUI() {
		//------------------------------------------------------------
		// Button event handlers.
		//------------------------------------------------------------
		// Cancel button.
		AppUIButton cancelButton = GetButton("Panel_Graphics_Settings/Button_Cancel");
		cancelButton.onClick += delegate(object sender, object arg) {
			Close();
		};

		// Decide button.
		AppUIButton decideButton = GetButton("Panel_Graphics_Settings/Button_Decide");
		// Saves and applies the settings before closing; Cancel closes without saving.
		decideButton.onClick += delegate(object sender, object arg) {
			UpdateGraphicsSettings();
			Close();
		};

		// Default button.
		AppUIButton defaultButton = GetButton("Panel_Graphics_Settings/Button_Default");
		// Only resets the controls; nothing is saved until Decide is pressed.
		defaultButton.onClick += delegate(object sender, object arg) {
			DefaultGraphicsSettings();
		};

		// Set up ui elements of graphics settings.
		qualityLow = UnityExtention.FindChildPath(this.gameObject, "Panel_Graphics_Settings/Graphics_Settings/Toggle_1").GetComponent<UIToggle>();
		qualityMiddle = UnityExtention.FindChildPath(this.gameObject, "Panel_Graphics_Settings/Graphics_Settings/Toggle_2").GetComponent<UIToggle>();
		qualityHigh = UnityExtention.FindChildPath(this.gameObject, "Panel_Graphics_Settings/Graphics_Settings/Toggle_3").GetComponent<UIToggle>();

		// Set up ui elements of target frame rate.
		gameTargetFrameRate = UnityExtention.FindChildPath(this.gameObject, "Panel_Graphics_Settings/3Dgame_Setting/Slider").GetComponent<UISlider>();
		menuTargetFrameRate = UnityExtention.FindChildPath(this.gameObject, "Panel_Graphics_Settings/Menu_Setting/Slider").GetComponent<UISlider>();

		// Initialize settings.
		InitializeGraphicsSettings();
	}

	/// <summary>
	/// Initialize graphics settings.
	/// </summary>
	void InitializeGraphicsSettings() {
		// Graphics quality.
		int graphicsQuality = PrefsManager.Instance.GraphicsQuality;
		qualityLow.Set(graphicsQuality == 0);
		qualityMiddle.Set(graphicsQuality == 1);
		qualityHigh.Set(graphicsQuality == 2);

		// Target frame rate of game screen.
		int gameFrameRate = PrefsManager.Instance.TargetFrameRate3D;
		// Maps the saved rate onto the slider's 0..1 range, so 30 gives 0, 45 gives 0.5 and 60
		// gives 1.
		gameTargetFrameRate.value = (gameFrameRate - FrameRateMin) / (float)(FrameRateMax - FrameRateMin);

		// Target frame rate of menu screen.
		int menuFrameRate = PrefsManager.Instance.TargetFrameRateMenu;
		menuTargetFrameRate.value = (menuFrameRate - FrameRateMin) / (float)(FrameRateMax - FrameRateMin);
	}

	/// <summary>
	/// Update graphics settings.
	/// </summary>
	void UpdateGraphicsSettings() {
		// Graphics quality.
		int graphicsQuality = 0;
		// If several toggles are on, the last one checked wins; if none is on, quality stays 0
		// (low).
		if( qualityLow.value )		{ graphicsQuality = 0; }
		if( qualityMiddle.value )	{ graphicsQuality = 1; }
		if( qualityHigh.value )		{ graphicsQuality = 2; }
		// The int cast truncates, so a slider value of 0.5 gives 45 and 0.99 gives 59, not 60.
		int gameFrameRate = (int)(FrameRateMin + (FrameRateMax - FrameRateMin) * gameTargetFrameRate.value);
		int menuFrameRate = (int)(FrameRateMin + (FrameRateMax - FrameRateMin) * menuTargetFrameRate.value);

		// Save settings.
		PrefsManager.Instance.GraphicsQuality = graphicsQuality;
		PrefsManager.Instance.TargetFrameRate3D = gameFrameRate;
		PrefsManager.Instance.TargetFrameRateMenu = menuFrameRate;
		// Everything is written before Save so all three values persist together, and before
		// ApplyGraphicsSettings, which reads them back from PrefsManager.
		PrefsManager.Instance.Save();

		// Apply settings.
		ApplyGraphicsSettings();
	}

	/// <summary>
	/// Set default graphics settings.
	/// </summary>
	void DefaultGraphicsSettings() {
		qualityLow.Set(true);
		qualityMiddle.Set(false);
		qualityHigh.Set(false);
		gameTargetFrameRate.value = Mathf.Lerp(DefaultFrameRate, FrameRateMin, DefaultFrameRate); 
		menuTargetFrameRate.value = Mathf.Lerp(DefaultFrameRate, FrameRateMin, DefaultFrameRate); 
	}

	/// <summary>
	/// Apply graphics settings.
	/// </summary>
	void ApplyGraphicsSettings() {
		//------------------------------
		// Graphics quality.
		//------------------------------
		Dictionary<int, string> QualityTable = new Dictionary<int, string> {
			{ 0, "Good" },
			{ 1, "Beautiful" },
			{ 2, "Fantastic" }
		};
		int graphicsQuality = PrefsManager.Instance.GraphicsQuality;
		string quaity;
		// Quality numbers outside 0..2 are skipped, as is a name missing from the project's
		// quality list (index -1), leaving the current level in place.
		if( QualityTable.TryGetValue( graphicsQuality, out quaity ) ) {
			int index = Array.IndexOf( QualitySettings.names, quaity );
			if(index >= 0) {
				// Passing false asks Unity not to apply its expensive quality changes on this
				// switch.
				QualitySettings.SetQualityLevel( index, false );
			}
		}

		//----------------------------
		// Target frame rate.
		//----------------------------
		ChangeTargetFrameRate( true );
	}

	/// <summary>
	/// Changes the target frame rate.
	/// </summary>
	public static void ChangeTargetFrameRate( bool menu ) {
		// The target frame rate is only set on mobile; other platforms keep their current setting.
		if( Application.isMobilePlatform ) {
			if( menu ) {
				Application.targetFrameRate = PrefsManager.Instance.TargetFrameRateMenu;
			} else {
				Application.targetFrameRate = PrefsManager.Instance.TargetFrameRate3D;
			}
		}
	}
}
}
