/*
 * Analytics event holding two strings set at construction: the user type and the computer-count
 * info.
 */
namespace Analytics.Events.FVC
{
	public class BusinessUserDetectEvent : IEvent
	{
		public string TypeOfUser { get; }
		public string CountComputersInfo { get; }

		public BusinessUserDetectEvent(string typeOfUser, string countComputersInfo)
		{
			TypeOfUser = typeOfUser;
			CountComputersInfo = countComputersInfo;
		}
	}
}
