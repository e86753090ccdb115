/*
 * Click event that records which social network the user chose.
 */
using System;

namespace Analytics.Events.FVC
{
	public class ShareWithFriendsSocialButtonClickEvent : IEvent
	{
		public String SocialNetwork { get; }
		
		public ShareWithFriendsSocialButtonClickEvent(String socialNetwork)
		{
			SocialNetwork = socialNetwork;
		}
	}
}
