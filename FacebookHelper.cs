/*
 * Sends a Facebook app request to the user's friends, with a localised message and title.
 */
using Facebook;

public static class FacebookHelper {

	public static void inviteFriends(){
		FB.AppRequest(LocalisedText.GetInstance().Get("invite_message"), LocalisedText.GetInstance().Get("invite_title"));
	}
}
