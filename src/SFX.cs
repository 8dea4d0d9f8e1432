/// <summary>
/// Sound effect identifiers; explicit values restart counting, so MenuSwitchDown is 3.
/// </summary>
public enum SFX
{
	GameEnd,
	MainMenuStart=4,
	MainMenuExit,
	MenuSwitchUp=2,MenuSwitchDown,
	PauseMenuSelect=5,
	CharacterMove,
	BadChoice,LifeLoss,CompleteDown,LevelClear,WrongInput,StageClear,HighScore,StageClearSlowAttack,BestTime

}
