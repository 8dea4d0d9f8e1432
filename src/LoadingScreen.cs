/*
 * Destroys this loading-screen object once no level is loading and gameProperlyStarted is set;
 * Awake clears that flag, so another script must set it.
 */
using System.Xml.Serialization;


using UnityEngine;



public class LoadingScreen : MonoBehaviour

{

 public bool gameProperlyStarted;



 private void Awake()

 {

  gameProperlyStarted = false;

 }



 private void Start()

 {

  if(!Application.isLoadingLevel && gameProperlyStarted)

  {

   Destroy(gameObject);

  }

 }



 private void Update()

 {

  if(!Application.isLoadingLevel && gameProperlyStarted)

  {

   Destroy(gameObject);

  }

 }

}
