/*
 * Pause menu: ShowUI pauses the game through the mapper's game manager and shows the panel, Cancel
 * hides it and resumes, and the toggles mute sound or music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PanelPauseScript : MonoBehaviour {

	public Mapper mapper;
	public Animator panelAnim;
	public Button soundButton, musicButton;
	bool soundState, musicState;
	public Transform hiddenPos;
	public TextMeshProUGUI currentLevel;

	public SFX clickNormal;
	public SFX clickClose;

	void Awake()
	{
		// GlobalScript.Instance must already exist when this Awake runs.
		currentLevel.text = "Level " + GlobalScript.Instance.levelNumber;
	}

	/// <summary>
	/// Pauses the game, fades in and plays the show animation.
	/// </summary>
	public void ShowUI()
	{
		SoundManager.Play(clickNormal);
		mapper.gameManager.Pause();
		Fade.FadeIn();
		panelAnim.Play("show");
	}

	public void ToggleSound()
	{
		soundState = SoundManager.ToggleMuteSound();
	}

	public void ToggleMusic()
	{
		musicState = SoundManager.ToggleMuteMusic();
	}

	public void Cancel()
	{
		SoundManager.Play(clickNormal);
		panelAnim.Play("hide");
		// Reverses ShowUI: hide animation, resume, then fade out.
		mapper.gameManager.Resume();
		Fade.FadeOut();
	}
}
