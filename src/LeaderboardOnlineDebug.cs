/*
 * Sends one test request to a LeaderboardOnline component each time this object is enabled, taking
 * its arguments from the inspector fields. The flags are checked in the order rank, scores,
 * version, time, so only the first one set runs; with none set, it submits an entry instead.
 */
using System;




using System.Xml.Serialization;


using UnityEngine;



public class LeaderboardOnlineDebug : MonoBehaviour

{

 public LeaderboardOnline leaderboardOnline;

 public bool debugGetRank;

 public bool debugGetScores;

 public bool debugGetVersion;

 public bool debugGetTime;

 public LeaderboardPlatforms platform;

 public GameModes mode;

 public Difficulty difficulty;

 public bool isDaily;

 public int highscore;

 public string userid;

 public string username;

 public string level;

 public string frequency;

 public DateTime dateTime;

 public int version;

 public float bestTime;

 public bool isTime;

 public int offset;

 public int amount;



 private void OnEnable()

 {

  if(debugGetRank)

  {

   leaderboardOnline.GetRank(platform, mode, difficulty, isDaily, userid, isTime);

  }

  else if(debugGetScores)

  {

   leaderboardOnline.GetScores(platform, mode, difficulty, isDaily, userid, isTime, offset, amount);

  }

  else if(debugGetVersion)

  {

   leaderboardOnline.GetVersion();

  }

  else if(debugGetTime)

  {

   leaderboardOnline.GetTime();

  }

  else

  {

   // Replaces any dateTime set in the inspector, so each submission is stamped with SaveData's
   // offset current time.
   dateTime = SaveData.instance.GetOffsetDateTimeNow();



   // isTime chooses between submitting bestTime and submitting highscore.
   if(isTime)

   {

    leaderboardOnline.AddTime(platform, mode, difficulty, isDaily, userid, username, bestTime, level, frequency, dateTime, version);

   }

   else

   {

    leaderboardOnline.AddScore(platform, mode, difficulty, isDaily, userid, username, (ulong)highscore, level, frequency, dateTime, version);

   }

  }

 }

}
