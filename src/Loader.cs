using System.Xml.Serialization;


using UnityEngine;

using UnityEngine.UI;



public class Loader : MonoBehaviour

{

 private bool signInFailed;

 public GameObject warning; //load screen warning

 public GameObject loading; //loading in progress

 public GameObject signIn; //activate sign in

 public GameObject signInFailedText; //unable to sign in

 public GameObject licenseFailedText; //unable to verify determine sign in info OR unable to verify license key?

 public AudioSource sfxOK; //ok sfx

 public AudioSource sfxBAD; //failure sound

 public Text pressStartText; //any button message

 public LoaderSignIn loaderSignIn;

 private bool wait = true; //wait at load screen



 private void Awake()

 {

  Screen.showCursor = false;

  // -1 is SleepTimeout.NeverSleep, so the screen never dims.
  Screen.sleepTimeout = -1; //maximum visual performance

  pressStartText.text = "TOUCH ANYWHERE TO CONTINUE";

 }



 private void Update()

 {

  // Esc is checked first, so it quits at any stage.
  if(Input.GetButtonDown("Esc"))

  {

   Application.Quit();

  }

  else if(Input.anyKeyDown && wait)

  {

   // Cleared so sign-in starts once; after that a key press only loads after a failure.
   wait = false;

   warning.SetActive(false);

   sfxOK.Play();
   signIn.SetActive(true);
   loaderSignIn.Activate();

  }

  else if(signInFailed && Input.anyKeyDown)

  {

   sfxOK.Play();

   LoadGame();

  }

 }



 public void LoadGame()

 {

  signIn.SetActive(false);

  signInFailedText.SetActive(false);

  licenseFailedText.SetActive(false);
  loading.SetActive(true);

  // "Main" must be a scene in the build settings.
  Application.LoadLevel("Main");

 }



 public void SignInFailed()

 {

  sfxBAD.Play();

  // Lets the next key press continue into the game anyway.
  signInFailed = true;

  signIn.SetActive(false);

  signInFailedText.SetActive(true);

  licenseFailedText.SetActive(false);

 }

 public void LicenseFailed()

 {
   sfxBAD.Play();

   signInFailed = true;

   signIn.SetActive(false);

   signInFailedText.SetActive(false);

   licenseFailedText.SetActive(true);
 }
}
