// Stand-in for Soomla Profile (sign-in service): it signs the Facebook stand-in's user in and out and
// raises its events on a later frame.
using System;
using Facebook;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK, GOOGLE, TWITTER }

	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;
	}

	public static class ProfileEvents
	{
		public static event Action OnSoomlaProfileInitialized;
		public static event Action<UserProfile, string> OnLoginFinished;

		internal static void SoomlaProfileInitialized() { if (OnSoomlaProfileInitialized != null) OnSoomlaProfileInitialized(); }
		internal static void LoginFinished(UserProfile user, string payload) { if (OnLoginFinished != null) OnLoginFinished(user, payload); }
	}

	public static class SoomlaProfile
	{
		public static void Initialize() { Engine.Later(ProfileEvents.SoomlaProfileInitialized); }

		public static bool IsLoggedIn(Provider provider) { return provider == Provider.FACEBOOK && FB.IsLoggedIn; }

		public static void Login(Provider provider, string payload = "")
		{
			FB.Login("email,publish_actions", result =>
			{
				if (result.Error == null)
					ProfileEvents.LoginFinished(new UserProfile { Provider = provider, ProfileId = FB.UserId }, payload);
			});
		}

		public static void Logout(Provider provider) { FB.Logout(); }
	}
}
