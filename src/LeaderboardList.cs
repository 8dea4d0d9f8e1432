using System;




using System.Xml.Serialization;


using UnityEngine;



/// <summary>
/// Serializable pair of type and difficulty that picks out one leaderboard.
/// </summary>
[System.Serializable]

public class LeaderboardList

{

 public LeaderboardType leaderboardType; //typically 'highest score'(current only), top speed record, top score run,

    public Difficulty difficulty;



 public LeaderboardList(LeaderboardType leaderboardTypeIn, Difficulty difficultyIn)

 {

  leaderboardType = leaderboardTypeIn;

  difficulty = difficultyIn;

 }

}
