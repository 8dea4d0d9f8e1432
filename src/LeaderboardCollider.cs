/*
 * Passes a touch on this object to the leaderboard as its configured option.
 */
using System.Xml.Serialization;


using UnityEngine;



public class LeaderboardCollider : MonoBehaviour

{

 public LeaderboardColliderTypes leaderboardColliderType;



 private void OnTouchDown()

 {

  Leaderboard.instance.OptionAccept(leaderboardColliderType);

 }

}
