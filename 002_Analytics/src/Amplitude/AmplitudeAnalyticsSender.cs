/*
 * Turns a small set of application events into Amplitude HTTP API calls. Send matches the runtime
 * type of an event. The two types it knows build an AmplitudeEvent from the shared
 * CommonAmplitudeEventParameters, and any other type returns false. SendAmplitudeEvent
 * form-encodes the API key together with the event's JSON and starts a POST without waiting for
 * it. AmplitudeEvent copies the common parameters when it is built and stamps its time only when
 * serialized, so a parameters object changed later affects only events built afterwards.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.Events.FVC;
using Newtonsoft.Json;

namespace Analytics.Amplitude
{
	public class AmplitudeAnalyticsSender : IAnalyticsSender
	{
	    private const string UrlAmplitudeApi = @"https://api.amplitude.com/httpapi";
	    
	    private readonly string _apiKey;
	    
	    private readonly HttpClient _httpClient;
        
        private readonly CommonAmplitudeEventParameters _commonAmplitudeEventParameters;

	    public AmplitudeAnalyticsSender(string apiKey, 
	        CommonAmplitudeEventParameters commonAmplitudeEventParameters, 
	        HttpClient httpClient)
	    {
	        _apiKey = apiKey;
	        // The client and the common parameters are required; a null for either throws at
	        // construction rather than on the first Send.
	        _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
	        _commonAmplitudeEventParameters = commonAmplitudeEventParameters ?? throw new ArgumentNullException(nameof(commonAmplitudeEventParameters));
	    }

	    /// <inheritdoc/>
	    public bool Send(IEvent @event)
	    {
	        // A result of true means the event was mapped and a post was started, not that
	        // Amplitude accepted it.
	        switch (@event)
	        {
	            case FvcOpenedEvent _:
	                SendAmplitudeEvent(new AmplitudeEvent(
	                    "open_fvc",
	                    _commonAmplitudeEventParameters));
	                break;
	            case SuperSpeedPackShowWizardFromMenuEvent _:
	                // Only this case carries event properties; the other case passes none, so its
	                // JSON has no event_properties key.
	                SendAmplitudeEvent(new AmplitudeEvent(
	                    "show_purchase_form",
	                    _commonAmplitudeEventParameters,
	                    new Dictionary<string, string> { { "Product", "Speed Pack" }, { "Location", "Help" } }));
	                break;
	            default:
	                // Event types with no case here are not sent, and the caller learns this from
	                // the false result.
	                return false;
	        }

	        return true;
	    }

	    private void SendAmplitudeEvent(AmplitudeEvent amplitudeEvent)
	    {
	        // The HTTP API takes form fields: the key, and the whole event as one JSON string.
	        var content = new FormUrlEncodedContent(new[]
	        {
	            new KeyValuePair<string, string>("api_key", _apiKey),
	            new KeyValuePair<string, string>("event", amplitudeEvent.ToJson())
	        });

	        // The returned task is not awaited, so this method returns before the request
	        // completes, and no failure or HTTP status reaches Send.
	        _httpClient
	            .PostAsync(UrlAmplitudeApi, content)
                .ContinueWith(rm => { }, TaskContinuationOptions.OnlyOnFaulted); // clear the first task exception;
	    }
    }

	internal class AmplitudeEvent
	{
        [JsonProperty("country")]
        public string Country { get; private set; }

        [JsonProperty("region")]
        public string Region { get; private set; }

        [JsonProperty("city")]
        public string City { get; private set; }

        [JsonProperty("os_version")]
        public string OsVersion { get; private set; }

        [JsonProperty("app_version")]
        public string AppVersion { get; private set; }

        [JsonProperty("language")]
        public string Language { get; private set; }

        [JsonProperty("user_id")]
        public string UserId { get; private set; }

        /// <summary>
        /// Receives the long session id from the common parameters through an implicit conversion
        /// to double.
        /// </summary>
        [JsonProperty("session_id")]
        public double SessionId { get; private set; }

        [JsonProperty("event_type")]
        public string EventType { get; private set; }

	    [JsonProperty("user_properties")]
	    public UserProperties UserProperties { get; private set; }

	    [JsonProperty("event_properties")]
	    public Dictionary<string, string> EventProperties { get; private set; }

	    /// <summary>
	    /// Stays zero until ToJson sets it.
	    /// </summary>
	    [JsonProperty("time")]
	    public double Time { get; private set; }

	    /// <summary>
	    /// A null parameters object throws NullReferenceException on its first read;
	    /// eventProperties may be null and is then left out of the JSON.
	    /// </summary>
	    public AmplitudeEvent(
	        string eventType, 
	        CommonAmplitudeEventParameters parameters,
            Dictionary<string, string> eventProperties = null)
        {
            EventType = eventType;
            UserId = parameters.UserId;
            SessionId = parameters.SessionId;
            UserProperties = new UserProperties(
                parameters.CohortDay,
                parameters.CohortWeek);
            Language = parameters.Language;
            Country = parameters.Country;
            Region = parameters.Region;
            City = parameters.City;
            AppVersion = parameters.AppVersion;
            OsVersion = parameters.OsVersion;
            EventProperties = eventProperties;
        }
        
        public string ToJson()
        {
            // Milliseconds since the Unix epoch in UTC, with fractions, so 1.5 seconds after the
            // epoch gives 1500. Each call stamps the time again, so serializing the same event
            // twice yields two different times.
            Time = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            // Null properties are dropped, so a City of null produces no city key instead of a
            // JSON null.
            return JsonConvert.SerializeObject(this,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
        }
	}

    /// <summary>
    /// User properties for Amplitude api
    /// </summary>
    public class UserProperties
    {
        /// <summary>
        /// These keys keep their Pascal case in the JSON, unlike the snake_case event fields.
        /// </summary>
        [JsonProperty("CohortDay")]
        public string CohortDay { get; private set; }

        [JsonProperty("CohortWeek")]
        public string CohortWeek { get; private set; }

        public UserProperties(
            string cohortDay,
            string cohortWeek)
        {
            CohortDay = cohortDay;
            CohortWeek = cohortWeek;
        }
    }

    ///<summary>
    /// Common params for all events
    /// </summary>
    public class CommonAmplitudeEventParameters
    {
        public string UserId { get; set; }
        /// <summary>
        /// Stored as a long here but sent as a double by AmplitudeEvent.
        /// </summary>
        public long SessionId { get; set; }
        public string CohortDay { get; set; }
        public string CohortWeek { get; set; }
        public string Language { get; set; }
        public string Country { get; set; }
        public string Region { get; set; }
        public string City { get; set; }
        public string AppVersion { get; set; }
        public string OsVersion { get; set; }
        public string ShortAppName { get; set; }
    }
}
