/*
 * Fetches analytics settings from an endpoint chosen by environment and falls back to
 * caller-supplied defaults. GetAnalyticsProperties blocks on the HTTP call, reads the
 * UserBehaviour section of the response and deserializes it into AnalyticsProperties.
 */
using Common.Tools;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Analytics.AnalyticsProperties
{
	public class AnalyticsPropertiesProvider
    {
        private readonly HttpClient _client;
        private readonly IEnvironmentProvider _environmentProvider;

        private string AppSettingsUrl
        {
            get
            {
                // Any environment other than Production uses the staging endpoint.
                return _environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                    ? "http://appsettings.example/fvc/analytics.php"
                    : "http://staging-appsettings.example/fvc/analytics.php";
            }
        }


        public AnalyticsPropertiesProvider(HttpClient client, IEnvironmentProvider environmentProvider)
        {
            this._client = client;
            this._environmentProvider = environmentProvider;
        }

        /// <summary>
        /// Gets all analytics properties
        /// </summary>
        public AnalyticsProperties GetAnalyticsProperties(AnalyticsProperties defaultValueProperties)
        {
            AnalyticsProperties result;

            try
            {
                // Blocking on Result wraps failures in an AggregateException, which is why the
                // filter below inspects InnerException.
                JObject o = JObject.Parse(_client.GetStringAsync(new Uri(AppSettingsUrl)).Result);
                result = JsonConvert
                             .DeserializeObject<AnalyticsProperties>(o["UserBehaviour"]
                             .ToString())
                         ?? defaultValueProperties;
            }
            catch (Exception ex) when (ex.InnerException is HttpRequestException ||
                                       ex.InnerException is TaskCanceledException)
            {
                result = defaultValueProperties; // default value
            }
            
            return result;
	    }
    }
    
    public class AnalyticsProperties
	{
        public bool AllowedSendToServer { get; set; }
        /// <summary>
        /// Used when the response omits ChunkSize; AllowedSendToServer defaults to false in the
        /// same way.
        /// </summary>
        public int ChunkSize { get; set; } = 50;
    }
}
