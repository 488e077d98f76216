/*
 * Handles the home screen. On start it calls UIData's ShowAd and ShowAdBN, then a short coroutine
 * calls LeaderBoardController.LoginGameCenter. Play calls ShowAd and hideAdBN before loading the
 * GamePlay scene, the store button loads StoreScene, and the other four button handlers have empty
 * bodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

public class C_HomeScreenController : MonoBehaviour {

	public const string gameplay = "GamePlay";
	public const string storescene = "StoreScene";

	// Use this for initialization
	void Start () {	
		UIData._Instance.ShowAd();
		UIData._Instance.ShowAdBN();
		
		StartCoroutine (Wait ());
	}
	
	public void playButton(){	
		UIData._Instance.ShowAd();	
		UIData._Instance.hideAdBN();
		SceneManager.LoadScene(gameplay);
	}

	public void toStoreScene(){
		UIData._Instance.ShowAd();

		SceneManager.LoadScene(storescene);
	}

	
	public void leaderBoardButton(){
	}

	public void shareFBButton(){
	}

	public void openMoreAppsURL(){
	}

	public void openAppURL(){
	}
	
	#region Private Functions
	
	private IEnumerator Wait(){		
		yield return new WaitForSeconds(0.01f);		
		LeaderBoardController.instance.LoginGameCenter();
	}
	#endregion
}
