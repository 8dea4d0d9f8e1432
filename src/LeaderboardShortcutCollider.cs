using System.Xml.Serialization;


using UnityEngine;



public class LeaderboardShortcutCollider : MonoBehaviour

{

 public bool dailySwitcher; //use this collider as an expanded touch area for the daily switcher touchbox?



 private void OnTouchDown()

 {

  ColliderAction();

 }



 private void Update()

 {

  // SELECT runs the same action as a touch, in every active instance.
  if(KeyPressEngine.instance.GetButtonPress(KeyButton.SELECT))

  {

   ColliderAction();

  }

 }



 private void ColliderAction()

 {

  if(!dailySwitcher)

  {

   GameGrid.instance.sfxEngine.PlaySFX(SFX.MainMenuStart);

   // Main menu is initialised before the scoreboard opens.
   GameGrid.instance.MainMenuInitialize();

   MainMenu.instance.StartScoreboard(true, false);

  }

  else

  {

   Leaderboard.instance.DailySwitcher();

  }

 }

}
