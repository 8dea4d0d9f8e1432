using UnityEngine;

/// <summary>
/// The pause screen's entries: CONTINUE and QUIT, and after QUIT the question YES or NO.
/// </summary>
public class PauseEngine : MonoBehaviour
{
	public GameGrid gameGrid;
	public GameObject pauseScreen;
	// CONTINUE and QUIT.
	public GameObject pauseOptions;
	// YES and NO.
	public GameObject quitOptions;

	public void PauseOptionAccept(PauseScreenOption option)
	{
		gameGrid.sfxEngine.PlaySFX(SFX.PauseMenuSelect);
		if (option == PauseScreenOption.CONTINUE)
		{
			pauseScreen.SetActive(false);
			gameGrid.gameState = GameState.Running;
			gameGrid.beatSync.RestartMusic();
		}
		else if (option == PauseScreenOption.QUIT)
		{
			ShowQuitQuestion(true);
		}
		else if (option == PauseScreenOption.YES)
		{
			// Left as CONTINUE and QUIT for the next pause.
			ShowQuitQuestion(false);
			pauseScreen.SetActive(false);
			gameGrid.beatSync.RestartMusic();
			gameGrid.MainMenuInitialize();
		}
		else if (option == PauseScreenOption.NO)
		{
			ShowQuitQuestion(false);
		}
	}

	void ShowQuitQuestion(bool show)
	{
		pauseOptions.SetActive(!show);
		quitOptions.SetActive(show);
	}
}
