/*
 * On-screen warning kinds coded 0 to 5, from wrong-input warnings to Game Center offline.
 */
using UnityEngine;

public enum WarningType : int 
{
	WRONG_INPUT_STAGESELECT = 0,
	WRONG_INPUT_RESTARTSCREEN = 1,
	GETREADY = 2,
	GAMESTART = 3,
	UNLOCK = 4,
  GAMECENTEROFFLINE = 5
}
