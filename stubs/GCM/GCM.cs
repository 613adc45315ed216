// Stand-in for the GCM push plug-in (push service): registering answers with a new registration id
// on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GCM
{
	static Action<string> onError;
	static Action<Dictionary<string, object>> onMessage;
	static Action<string> onRegistered;
	static Action<string> onUnregistered;
	static Action<int> onDeleteMessages;

	public static void Initialize() { }

	public static void SetErrorCallback(Action<string> callback) { onError = callback; }
	public static void SetMessageCallback(Action<Dictionary<string, object>> callback) { onMessage = callback; }
	public static void SetRegisteredCallback(Action<string> callback) { onRegistered = callback; }
	public static void SetUnregisteredCallback(Action<string> callback) { onUnregistered = callback; }
	public static void SetDeleteMessagesCallback(Action<int> callback) { onDeleteMessages = callback; }

	/// <summary>
	/// The sender ids are ignored and the id is made up locally. The real plug-in registers with
	/// Google's servers.
	/// </summary>
	public static void Register(params string[] senderIds)
	{
		string registrationId = "APA91" + Guid.NewGuid().ToString("N");
		Engine.Later(() =>
		{
			if (onRegistered != null)
				onRegistered(registrationId);
		});
	}
}
