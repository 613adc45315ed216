using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Talks to the game server, whose address is the GAME_SERVER_URL setting. One instance survives
/// scene loads.
/// </summary>
public class GameServerManager : MonoBehaviour {

	private static GameServerManager instance;

	void Awake(){

		//Singleton Inizialization
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	public static GameServerManager GetInstance(){
		return instance;
	}

	public IEnumerator SetPushToken(string registrationId){
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://gameserver.example";
		WWWForm form = new WWWForm();
		form.AddField("token", registrationId);
		WWW www = new WWW(server + "/index/set-push-token", form);
		yield return www;

		if(www.error != null){
			Debug.Log("GameServer SetPushToken error: " + www.error);
		}else{
			Debug.Log("GameServer SetPushToken: " + www.text);
		}
	}
}
