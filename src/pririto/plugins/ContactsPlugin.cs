namespace pririto.plugins
{
	/// <summary>
	/// Opens the device's contact picker so the player can send the invite texts to friends.
	/// </summary>
	public static class ContactsPlugin
	{
		/// <summary>
		/// multiple lets the player pick several contacts, between minContacts and maxContacts (0 for
		/// no limit). The title heads the picker and the prompt tells the player what to do; the
		/// SMS body, the short line and the long body are what is sent.
		/// </summary>
		public static void SelectContacts(bool multiple, int minContacts, int maxContacts, string title, string prompt, string smsText, string shortText, string longText)
		{
			DeviceContacts.Select(multiple, minContacts, maxContacts, title, prompt, smsText, shortText, longText);
		}
	}
}
