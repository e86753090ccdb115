namespace Common.Tools.PaymentLinkExperiments
{
	/// <summary>
	/// One registry value per product, named after the product, so a variant outlives the run.
	/// </summary>
	public class PaymentLinkExperimentsStorage : IPaymentLinkExperimentsStorage
	{
		private readonly Regedit _regedit;

		public PaymentLinkExperimentsStorage(Regedit regedit)
		{
			_regedit = regedit;
		}

		public bool Contains(string productName)
		{
			return _regedit.ContainsValue(productName);
		}

		public string GetExperimentValue(string productName)
		{
			return _regedit.GetValue(productName);
		}

		public void SaveExperiment(string productName, string experimentValue)
		{
			_regedit.SetValue(productName, experimentValue);
		}
	}
}
