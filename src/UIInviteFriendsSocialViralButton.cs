/*
 * On click, opens the contacts plugin to pick friends and send an invite. The invite texts include
 * the recommender URL from config, read on each click, and the free Android app name.
 */
using UnityEngine;

public class UIInviteFriendsSocialViralButton : MonoBehaviour
{
	private string URL {
		get { return App.Config.recommenderUrl; }
	}
	
	public void OnClick()
	{
		Debug.Log("#########################################SOCIAL########################");
		
		pririto.plugins.ContactsPlugin.SelectContacts(true, 0, 0, "Chips", "Select Friends and Press Send", 
		                                                 "I think you'll like this game: " + URL,
		                                                 "I think you'll like this game.",
		                                                 "Here's the link if you'd like to try it: " + App.Config.Free_Android.appName + " " +URL);
	}
}
