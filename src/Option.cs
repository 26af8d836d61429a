/*
 * Options panel that loads the sound and music volumes into two sliders, shows the current locale
 * in upper case, and writes slider changes back to both the audio and data managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour {
	public Slider BGMSlider;
	public Slider SoundSlider;
	public Text m_NowLocale;

	public void Init() {
		float SFXVol = MonoSingleton<AudioManager>.Instance.sfxVolume;
		float BGMVol = MonoSingleton<AudioManager>.Instance.bgmVolume;

		SoundSlider.value = SFXVol;
		BGMSlider.value   = BGMVol;

		m_NowLocale.text = MonoSingleton<DataManager>.Instance.GetLocale().ToUpper();
	}

	/// <summary>
	/// Writes both sliders' values on every call, whichever slider changed.
	/// </summary>
	public void ChangeValue() {
		MonoSingleton<AudioManager>.Instance.bgmVolume = BGMSlider.value;
		MonoSingleton<AudioManager>.Instance.sfxVolume = SoundSlider.value;
		MonoSingleton<DataManager>.Instance.sfxVolume = SoundSlider.value;
		MonoSingleton<DataManager>.Instance.bgmVolume = BGMSlider.value;
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
