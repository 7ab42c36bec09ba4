/*
 * Cycles the game language through a fixed set and shows its sprite from an atlas keyed by the
 * language number. curLanguage keeps the value seen at enable time so the settings menu can tell
 * whether it changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class LanguageToggler : MonoBehaviour {

	public Image languageIcon;
	public SpriteAtlas languageAtlas;

	public int curLanguage = 0;

	void OnEnable(){
		PrepLanguage();
	}

	void PrepLanguage(){
		curLanguage = GameManager.language;
		languageIcon.sprite = languageAtlas.GetSprite(GameManager.language.ToString());
	}

	public void ToggleLanguage(){
		AudioManager.Instance.Play(AUDIO.SFX.Confirm);
		CycleLanguage();
	}

	void CycleLanguage(){
		// Steps to the next of ten slots, wrapping 9 to 0, and recurses past any value outside the
		// seven listed languages.
		GameManager.language = (GameManager.language + 1) % 10;

		if(GameManager.language != (int)LANGUAGE.English
			&& GameManager.language != (int)LANGUAGE.Chinese
			&& GameManager.language != (int)LANGUAGE.Korean
			&& GameManager.language != (int)LANGUAGE.Indonesian
			&& GameManager.language != (int)LANGUAGE.Thai
			&& GameManager.language != (int)LANGUAGE.Japanese
			&& GameManager.language != (int)LANGUAGE.Vietnamese
			){
			CycleLanguage();
		}else{
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnLanguageChange);
			languageIcon.sprite = languageAtlas.GetSprite(GameManager.language.ToString());
		}
	}
}
