/*
 * Sends a share through ShareTaskPlugin.Bridge.Share with a localized title and body from
 * MainMenu's Localizer and a fixed link.
 */
using UnityEngine;
using ShareTaskPlugin;

public class ShareManager{

	public static void onBragClicked(int score,int distance, int maxspeed, int avgspeed,string time, string trackName){

		// A positive score selects the arcade texts (score, distance, speeds); zero or below
		// selects the time texts (time, track name, speeds), which leave score and distance
		// unused.
		if(score > 0){
		// Tag arrays hold name, value pairs, such as {"score", "120"}. share_description is
		// appended to the body text.
		ShareTaskPlugin.Bridge.Share(
		                             MainMenu.GetInstance().Localizer.GetTagged("share_arcade_title",new string[]{"score",score.ToString()}),
		                             "http://www.lugegame.example/game/luge-crush-2014/",
		                             MainMenu.GetInstance().Localizer.GetTagged("share_arcade_text",new string[]{"distance",distance.ToString(),"maxspeed",maxspeed.ToString(),"avgspeed",avgspeed.ToString()}) 
		                             + MainMenu.GetInstance().Localizer.Get("share_description"));
		}else{

			ShareTaskPlugin.Bridge.Share(
			                             MainMenu.GetInstance().Localizer.GetTagged("share_time_title",new string[]{"time",time,"trackName",trackName}),
			                             "http://www.lugegame.example/game/luge-crush-2014/",
			                             MainMenu.GetInstance().Localizer.GetTagged("share_time_text",new string[]{"time",time,"maxspeed",maxspeed.ToString(),"avgspeed",avgspeed.ToString()})
			                             + MainMenu.GetInstance().Localizer.Get("share_description"));
		}
	}
}
