using System.Xml.Serialization;


using UnityEngine;



public class LoadingScreenEngine : MonoBehaviour

{

 public static GameObject loadingScreen; //get a copy to stick around after it detects the game finished loading!

 public GameObject loadingScreenPrefab;

 public bool loading;



 private void Awake()

 {

  // Static, so only the first instance creates the screen; later loads reuse it.
  if(loadingScreen == null)

  {

   loadingScreen = (GameObject) Instantiate(loadingScreenPrefab);

  }



  loading = true; //supress pause intro on game load

 }



 private void Start()

 {

  if(Application.isLoadingLevel)

  {

   loading = true;

  }

  else

  {

   // Once no level is loading, hides the shared screen and disables this object, stopping Update.
   loading = false;

   loadingScreen.SetActive(false);

   gameObject.SetActive(false);

  }

 }



 private void Update()

 {

  if(Application.isLoadingLevel)

  {

   loading = true;

  }

  else

  {

   loading = false;

   loadingScreen.SetActive(false);

   gameObject.SetActive(false);

  }

 }

}
