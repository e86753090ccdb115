namespace Common.Tools.PaymentLinkExperiments
{
	/// <summary>
	/// Keeps the experiment variant given for each product's payment link.
	/// </summary>
	public interface IPaymentLinkExperimentsStorage
	{
		bool Contains(string productName);

		string GetExperimentValue(string productName);

		void SaveExperiment(string productName, string experimentValue);
	}
}
