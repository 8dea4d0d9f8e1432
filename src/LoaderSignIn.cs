/*
 * Runs the loading-screen sign-in and license check as phases polled in Update. Activate loads the
 * saved social data, then either connects or, when tryLogIn is off, loads the game at once. Once
 * connected, the license check starts. A GOOD or UNKNOWN result, or no answer within waitTime,
 * loads the game; a BAD result reports LicenseFailed to the Loader.
 */
using System.Xml.Serialization;


using UnityEngine;



public class LoaderSignIn : MonoBehaviour

{

 public GameObject iosConnect; //connect helper message in IOS

 public GameObject googlePlayConnect; //connect helper message on Android with Google Play

 public GameObject googlePlayLicense; //verify helper message on Android with Google Play

 public Loader loader;

 public float startTime;

 public float waitTime;

 public float iosWaitTime;

 private LoaderPhase loaderPhase;



 public void Activate()

 {

  StartSignIn();

 }



 private void StartLicenseCheck()

 {

  loaderPhase = LoaderPhase.LICENSECHECK;

  // Restarts the timer so the license check gets its own full waitTime after sign-in.
  startTime = Time.time;

  googlePlayConnect.SetActive(false);

  googlePlayLicense.SetActive(true);

  LicenseCheck();

 }



 private void LicenseCheck()

 {

  Social.instance.CheckLicense();

 }



 private void StartSignIn()

 {

  loaderPhase = LoaderPhase.SIGNINCHECK;

  iosConnect.SetActive(false);

  googlePlayConnect.SetActive(true);

  googlePlayLicense.SetActive(false);

  SocialSaveState.instance.LoadSocialData();



  if(SocialSaveState.instance.socialSave.tryLogIn)

  {

   startTime = Time.time;

   Social.instance.Connect();

  }

  else

  {

   loader.LoadGame();

  }

 }



 private void Update()

 {

  if(loaderPhase == LoaderPhase.NOTACTIVE)

  {

  }

     else if(loaderPhase == LoaderPhase.SIGNINCHECK)

  {

   if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)

   {

    loaderPhase = LoaderPhase.LICENSESTART;

   }

   else if((Time.time - startTime) > waitTime)

   {

    // With startTime 5 and waitTime 10, this fires once Time.time passes 15 without a connection.
    loader.SignInFailed();

   }

  }

  else if(loaderPhase == LoaderPhase.LICENSESTART)

  {

   StartLicenseCheck();

  }

     else if(Social.instance.GetLicenseResult() == LicenseResult.GOOD)

  {

   loader.LoadGame();

  }

  else if(Time.time - startTime > waitTime || Social.instance.GetLicenseResult() == LicenseResult.UNKNOWN)

  {

   loader.LoadGame();

  }

  else if(Social.instance.GetLicenseResult() == LicenseResult.BAD)

  {

   // BAD only takes effect if it arrives before the timeout, because the timeout branch is checked
   // first.
   loader.LicenseFailed();

  }

 }

}
