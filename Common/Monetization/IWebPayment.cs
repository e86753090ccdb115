using System;

namespace Common.Monetization
{
	/// <summary>
	/// A payment paid through a link in the browser, reported under its analytics session.
	/// </summary>
	public interface IWebPayment
	{
		Guid AnalyticSessionGuid { get; set; }

		string GenerateLink();

		void SendAnalytics();
	}
}
