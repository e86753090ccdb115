/*
 * Collects the fields of one hit through chained setters and writes them as a form-urlencoded body
 * when the builder is converted to HttpContent. Each With call overwrites the earlier value and
 * returns the same builder, so calls can come in any order and the last one wins.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Analytics.Google.DSL
{
	/// <summary>
	/// Builds one Measurement Protocol event hit as form content: v=1, tid, cid, t=event, ec, ea,
	/// then el, the custom dimensions cd1..cdN in order and sc, each left out when null.
	/// </summary>
	public class FormUrlEncodedContentForGoogleAnalyticsBuilder
	{
		private string _trackingId;
		private string _clientId;
		private string _category;
		private string _action;
		private string _label;
		/// <summary>
		/// Starts as an empty list, so the conversion loop adds no cd keys when
		/// WithCustomDimensions is never called.
		/// </summary>
		private IList<string> _customDimensions = new List<string>();
		private string _sessionControl;

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithTrackingId(string trackingId)
		{
			_trackingId = trackingId;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithClientId(string clientId)
		{
			_clientId = clientId;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCategory(string category)
		{
			_category = category;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithAction(string action)
		{
			_action = action;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithLabel(string label)
		{
			_label = label;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithCustomDimensions(IList<string> customDimensions)
		{
			// The list is kept as given rather than copied, so changes made to it before the
			// conversion show up in the hit.
			_customDimensions = customDimensions;
			return this;
		}

		public FormUrlEncodedContentForGoogleAnalyticsBuilder WithSessionControl(string sessionControl)
		{
			_sessionControl = sessionControl;
			return this;
		}

		/// <summary>
		/// Runs on every implicit conversion, so one builder can produce several bodies, each
		/// reflecting the fields set at that moment.
		/// </summary>
		public static implicit operator HttpContent(FormUrlEncodedContentForGoogleAnalyticsBuilder builder)
		{
			// These six keys are added unconditionally, so tid, cid, ec and ea are written even
			// when their setters were never called.
			var fields = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("v", "1"),
				new KeyValuePair<string, string>("tid", builder._trackingId),
				new KeyValuePair<string, string>("cid", builder._clientId),
				new KeyValuePair<string, string>("t", "event"),
				new KeyValuePair<string, string>("ec", builder._category),
				new KeyValuePair<string, string>("ea", builder._action)
			};
			// Only null leaves el out; a label set to any string is written.
			if (builder._label != null)
			{
				fields.Add(new KeyValuePair<string, string>("el", builder._label));
			}
			for (var i = 0; i < builder._customDimensions.Count; i++)
			{
				// Keys are numbered from one by list position: for a list of three, they are cd1,
				// cd2 and cd3, and a null entry still takes its slot and number.
				fields.Add(new KeyValuePair<string, string>("cd" + (i + 1), builder._customDimensions[i]));
			}
			if (builder._sessionControl != null)
			{
				fields.Add(new KeyValuePair<string, string>("sc", builder._sessionControl));
			}
			return new FormUrlEncodedContent(fields);
		}
	}
}
