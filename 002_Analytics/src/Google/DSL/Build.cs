namespace Analytics.Google.DSL
{
	/// <summary>
	/// Entry point of the builders: each read starts a new one.
	/// </summary>
	public static class Build
	{
		public static FormUrlEncodedContentForGoogleAnalyticsBuilder HttpContentForGoogleAnalytics =>
			new FormUrlEncodedContentForGoogleAnalyticsBuilder();
	}
}
