/*
 * Sets up push messaging once per run. Awake keeps one surviving instance across scene loads.
 * Start, only when the device reports some network reachability, installs the GCM callbacks and
 * then registers with SENDER_IDS. Each callback logs its event and overwrites _text. The
 * registered callback also sends the id to GameServerManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PushManager : MonoBehaviour {
	 
	private static PushManager instance;

	private string[] SENDER_IDS = { "YOUR_GCM_SENDER_ID" };
	/// <summary>
	/// Holds only the latest event; each callback replaces it rather than appending.
	/// </summary>
	private string _text = "(null)";

	void Start() 
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			GCM.Initialize();

			GCM.SetErrorCallback((string errorId) => 
			   {
				Debug.Log("Error!!! " + errorId);
				_text = "Error: " + errorId;
			});

			GCM.SetMessageCallback((Dictionary<string, object> table) => 
			    {
				Debug.Log("Message!!!");
				_text = "Message: " + Environment.NewLine;
				// Adds one key=value line per entry, so a table {a:1, b:2} yields "Message: "
				// followed by "a=1" and "b=2" on separate lines.
				foreach(string key in table.Keys)
				{
					_text += key + "=" + table[key] + Environment.NewLine;
				}
			});
			
			GCM.SetRegisteredCallback((string registrationId) => 
			    {
				Debug.Log("Registered!!! " + registrationId);
				_text = "Register: " + registrationId;
				// The upload runs as a coroutine owned by this MonoBehaviour.
				StartCoroutine(GameServerManager.GetInstance().SetPushToken(registrationId));
			});
			
			GCM.SetUnregisteredCallback((string registrationId) => 
			   {
				Debug.Log("Unregistered!!! " + registrationId);
				_text = "Unregister: " + registrationId;
			});
			
			GCM.SetDeleteMessagesCallback((int total) => 
			  {
				Debug.Log("DeleteMessages!!! " + total);
				_text = "DeleteMessages: " + total;
			});

			// Called after every callback is set, so the outcome of registering has a handler.
			GCM.Register(SENDER_IDS);
		}
	}

	void Awake() {
		
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
		}
		instance = this;
	}
}
