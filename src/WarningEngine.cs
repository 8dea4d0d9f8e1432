/*
 * Displays one timed on-screen warning at a time. ShowWarningMessage stops any running timer and
 * hides every message before starting a new one, so a later warning replaces an earlier one and
 * the old timer cannot switch off the new message. WarningMessageTimed picks the message object
 * and duration from the warning type, plays the bad-choice sound for the wrong-input, unlock and
 * Game Center warnings, shows the message, and hides it once the wait ends.
 */
using UnityEngine;
using System.Collections;

public class WarningEngine : MonoBehaviour {

	public GameGrid gameGrid;
	public GameObject warningMessageKeyboardModeMain;
	public GameObject warningMessageMouseModeMain;
	public GameObject warningMessageKeyboardMode;
	public GameObject warningMessageMouseMode;
	public GameObject warningMessageGetReady;
	public GameObject warningMessageGameStart;
	public GameObject warningMessageUnlockStage;
	public GameObject warningMessageGameCenter;
	/// <summary>
	/// Display durations in seconds; both wrong-input variants share wrongInputMessageTime.
	/// </summary>
	public float wrongInputMessageTime;
	public float getReadyMessageTime;
	public float gameStartMessageTime;
	public float unlockMessageTime;
	public float gameCenterMessageTime;

	public void HideWarningMessages()
	{
		warningMessageKeyboardModeMain.SetActive(false);
		warningMessageMouseModeMain.SetActive(false);
		warningMessageKeyboardMode.SetActive(false);
		warningMessageMouseMode.SetActive(false);
		warningMessageGetReady.SetActive(false);
		warningMessageGameStart.SetActive(false);
		warningMessageUnlockStage.SetActive(false);
		warningMessageGameCenter.SetActive(false);
	}

	public void ShowWarningMessage(WarningType warningType, int modeIn)
	{
		StopAllCoroutines();
		HideWarningMessages();
		StartCoroutine(WarningMessageTimed(warningType, modeIn));
	}

	IEnumerator WarningMessageTimed(WarningType warningType, int modeIn)
	{
		// Defaults apply if the type matches no branch: the keyboard-mode restart message is shown
		// with a zero wait and so is hidden again almost at once.
		GameObject message = warningMessageKeyboardMode;
		float waitTime = 0f;

		if (warningType == WarningType.WRONG_INPUT_RESTARTSCREEN)
		{
			gameGrid.sfxEngine.PlaySFX(SFX.BadChoice);
			// modeIn 1 selects the keyboard message, and any other value, including 0, selects the
			// mouse message.
			if (modeIn == 1)
			{
				message = warningMessageKeyboardMode;
			}
			else
			{
				message = warningMessageMouseMode;
			}
			waitTime = wrongInputMessageTime;
		}
		else if (warningType == WarningType.WRONG_INPUT_STAGESELECT)
		{
			// The stage-select variant uses the Main message objects but the same sound and
			// duration as the restart-screen variant.
			gameGrid.sfxEngine.PlaySFX(SFX.BadChoice);
			if (modeIn == 1)
			{
				message = warningMessageKeyboardModeMain;
			}
			else
			{
				message = warningMessageMouseModeMain;
			}
			waitTime = wrongInputMessageTime;
		}
		else if (warningType == WarningType.GETREADY)
		{
			// Get-ready and game-start messages appear without any sound.
			message = warningMessageGetReady;
			waitTime = getReadyMessageTime;
		}
		else if (warningType == WarningType.GAMESTART)
		{
			message = warningMessageGameStart;
			waitTime = gameStartMessageTime;
		}
		else if (warningType == WarningType.UNLOCK)
		{
			gameGrid.sfxEngine.PlaySFX(SFX.BadChoice);
			message = warningMessageUnlockStage;
			waitTime = unlockMessageTime;
		}
		else if (warningType == WarningType.GAMECENTEROFFLINE)
		{
			gameGrid.sfxEngine.PlaySFX(SFX.BadChoice);
			message = warningMessageGameCenter;
			waitTime = gameCenterMessageTime;
		}
		
		message.SetActive(true);
		// WaitForSeconds runs on scaled time, so a Time.timeScale of 0 keeps the message up until
		// time resumes.
		yield return new WaitForSeconds(waitTime);
		message.SetActive(false);
	}

}
