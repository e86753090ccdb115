/*
 * Checks the analytics senders against StandInServers: the form fields each Google Analytics hit
 * carries, per-session and unknown-event handling, waiting at shutdown, the JSON Amplitude posts,
 * the cohort day and week, and the settings read from the app-settings server with their fallback.
 * Google Analytics checks go through Hits, which sends, shuts the sender down so its posts land,
 * then reads back what the server recorded. xUnit builds a new instance per test, so servers and
 * sender never carry hits from one test to another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Analytics;
using Analytics.Amplitude;
using Analytics.Amplitude.Tools;
using Analytics.AnalyticsProperties;
using Analytics.Events.FAC;
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using Analytics.Events.ProductUpdater;
using Analytics.Google;
using Newtonsoft.Json.Linq;
using Stubs.Servers;
using Xunit;

namespace Tests
{
	public class AnalyticsTests
	{
		private readonly StandInServers _servers = new StandInServers();
		private readonly GoogleAnalyticsSender _googleAnalytics;

		public AnalyticsTests()
		{
			_googleAnalytics = new GoogleAnalyticsSender(new HttpClient(_servers), "client");
		}

		/// <summary>
		/// Each Send must return true, meaning the sender handled the event; shutdown comes before
		/// reading because posts can still be pending. Every hit is flattened to
		/// "key=value&amp;..." in parsed order for exact string comparison.
		/// </summary>
		private List<string> Hits(params IEvent[] events)
		{
			Assert.All(events, e => Assert.True(_googleAnalytics.Send(e)));
			_googleAnalytics.HandleApplicationShutdown();
			return _servers.GoogleAnalyticsHits
				.Select(hit => string.Join("&", hit.Select(field => field.Key + "=" + field.Value))).ToList();
		}

		/// <summary>
		/// Each row pairs an event with the fields after "v=1" that its hit must carry; tid shows
		/// which tracking id the event is routed to, and the same click event goes to "Custom
		/// Watermark" for true and to "Sales Pipeline" for false.
		/// </summary>
		public static TheoryData<IEvent, string> HitFields => new TheoryData<IEvent, string>
		{
			{ new FeedbackSentEvent(5), "tid=YOUR_GOLD_PACK_TRACKING_ID&cid=client&t=event&ec=NPS&ea=send_feedback&el=5" },
			{ new GoldPackPayPalOneYearClickEvent(true), "tid=YOUR_GOLD_PACK_TRACKING_ID&cid=client&t=event" +
				"&ec=Custom Watermark&ea=gold_9_price_selected&el=paypal" },
			{ new GoldPackPayPalOneYearClickEvent(false), "tid=YOUR_GOLD_PACK_TRACKING_ID&cid=client&t=event" +
				"&ec=Sales Pipeline&ea=gold_9_price_selected&el=paypal" },
			{ new CustomProductUpdaterEvent("Updater", "check"),
				"tid=YOUR_PRODUCT_UPDATER_TRACKING_ID&cid=client&t=event&ec=Updater&ea=check" },
			{ new InfinitePackPayPalUnlimitedClickEvent("Var_FS"), "tid=YOUR_FAC_EXPERIMENTS_TRACKING_ID&cid=client" +
				"&t=event&ec=PP vs Classic FS&ea=pay_selected_unlimited_Var_FS&el=PP_classic_FS" },
			{ new ApplicationLaunchEvent("FVD", "2.1"),
				"tid=YOUR_FVD_STAT_TRACKING_ID&cid=client&t=event&ec=Launch&ea=Start&cd1=FVD&cd2=2.1&sc=start" }
		};

		[Theory]
		[MemberData(nameof(HitFields))]
		public void GoogleAnalyticsHitCarriesTheEventsFields(IEvent e, string fields)
		{
			// Exactly one hit per event, with v=1 first.
			Assert.Equal(new[] { "v=1&" + fields }, Hits(e));
		}

		[Fact]
		public void GoogleAnalyticsSendsAWizardSessionEventOncePerSession()
		{
			var session = Guid.NewGuid();

			// The two Show events in one session give one hit, the FromMenu event in that session
			// gives its own, and the Show in a new session gives another: 1 + 1 + 1 = 3 hits, two
			// of them show_gold_purchase_form.
			var hits = Hits(new GoldPackShowWizardEvent(session), new GoldPackShowWizardEvent(session),
				new GoldPackShowWizardFromMenuEvent(session), new GoldPackShowWizardEvent(Guid.NewGuid()));

			Assert.Equal(3, hits.Count);
			Assert.Equal(2, hits.Count(hit => hit.EndsWith("&ea=show_gold_purchase_form")));
		}

		[Fact]
		public void GoogleAnalyticsDoesNotHandleAnUnknownEvent()
		{
			// Send returns false for an event this sender does not map, and nothing is posted;
			// Hits() with no events still shuts down and reads an empty list.
			Assert.False(_googleAnalytics.Send(new FvcOpenedEvent()));
			Assert.Empty(Hits());
		}

		[Theory]
		[InlineData(PremiumPackEventOrigin.DownloadFasterBanner, "Deceleration&ea=pay_selected_one_year")]
		[InlineData(PremiumPackEventOrigin.SelectPremiumConversionFormat, "Premium Conversion&ea=conversion_9_price_selected")]
		[InlineData(PremiumPackEventOrigin.Help, "Premium Pack&ea=premium_9_price_selected")]
		public void PremiumPackClickSendsTheOriginsHitThenTheTrialHit(PremiumPackEventOrigin origin, string originHit)
		{
			// One click yields two hits in order: the origin's category and action first, then the
			// Trial hit, both labelled with the method passed in.
			var hits = Hits(new PremiumPackOneYearClickEvent(origin, "card"));

			Assert.Equal(new[]
			{
				$"v=1&tid=YOUR_FVD_PREMIUM_PACK_TRACKING_ID&cid=client&t=event&ec={originHit}&el=card",
				"v=1&tid=YOUR_FVD_PREMIUM_PACK_TRACKING_ID&cid=client&t=event&ec=Trial&ea=click_paid_one_year&el=card"
			}, hits);
		}

		[Fact]
		public void ShutdownWaitsForPendingPosts()
		{
			// SlowHandler holds every request for 300 ms, so the post is still pending when
			// shutdown starts; a single recorded hit proves shutdown waited.
			var sender = new GoogleAnalyticsSender(new HttpClient(new SlowHandler(_servers)), "client");

			sender.Send(new ReactivateKeyShowEvent());
			sender.HandleApplicationShutdown();

			Assert.Single(_servers.GoogleAnalyticsHits);
		}

		private class SlowHandler : DelegatingHandler
		{
			public SlowHandler(HttpMessageHandler servers) : base(servers)
			{
			}

			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
			{
				// The token is passed on, so cancelling during the delay cancels the request too.
				await Task.Delay(300, token);
				return await base.SendAsync(request, token);
			}
		}

		[Fact]
		public void AmplitudePostsTheMappedEventsAndNoOther()
		{
			var amplitude = new AmplitudeAnalyticsSender("key", new CommonAmplitudeEventParameters
				{ UserId = "user", SessionId = 42, CohortDay = "10.01.2024" }, new HttpClient(_servers));

			Assert.True(amplitude.Send(new FvcOpenedEvent()));
			Assert.True(amplitude.Send(new SuperSpeedPackShowWizardFromMenuEvent()));
			// An event with no Amplitude mapping returns false and adds no post.
			Assert.False(amplitude.Send(new FeedbackBannerShownEvent()));

			// Polls up to five seconds for both posts; a timeout does not fail here, but the count
			// checks below then do.
			SpinWait.SpinUntil(() => _servers.AmplitudePosts.Count >= 2, TimeSpan.FromSeconds(5));
			Assert.Equal(new[] { "key", "key" }, _servers.AmplitudePosts.Select(post => post["api_key"]));
			var events = _servers.AmplitudePosts.Select(post => JObject.Parse(post["event"])).ToList();
			// The test expects posts in the order of the sends.
			Assert.Equal(new[] { "open_fvc", "show_purchase_form" }, events.Select(e => (string)e["event_type"]));
			Assert.Equal("user", (string)events[0]["user_id"]);
			Assert.Equal(42, (double)events[0]["session_id"]);
			Assert.Equal("10.01.2024", (string)events[0]["user_properties"]["CohortDay"]);
			// An event without properties has no event_properties key at all, not an empty object.
			Assert.Null(events[0]["event_properties"]);
			Assert.Equal("Help", (string)events[1]["event_properties"]["Location"]);
			Assert.Equal("Speed Pack", (string)events[1]["event_properties"]["Product"]);
		}

		[Theory]
		[InlineData("2024-01-10 15:30", "10.01.2024", "08.01.2024-14.01.2024")]
		[InlineData("2024-01-08 00:00", "08.01.2024", "08.01.2024-14.01.2024")]
		[InlineData("2024-01-14 23:59", "14.01.2024", "08.01.2024-14.01.2024")]
		public void CohortIsTheDayAndItsMondayToSundayWeek(string startup, string day, string week)
		{
			// 2024-01-10 is a Wednesday, so its week runs from Monday 08.01 to Sunday 14.01; the
			// 00:00 Monday and 23:59 Sunday rows check that both ends fall in that same week.
			var cohort = new CohortProvider(DateTime.Parse(startup));

			Assert.Equal(day, cohort.GetCohortDay());
			Assert.Equal(week, cohort.GetCohortWeek());
		}

		[Fact]
		public void AnalyticsPropertiesComeFromTheServerElseTheDefault()
		{
			// A value other than the default proves the properties came from the server.
			_servers.ChunkSize = 7;
			var defaults = new AnalyticsProperties();
			var provider = new AnalyticsPropertiesProvider(new HttpClient(_servers), new Caller());

			var properties = provider.GetAnalyticsProperties(defaults);

			Assert.True(properties.AllowedSendToServer);
			Assert.Equal(7, properties.ChunkSize);
			_servers.Reachable = false;
			// With the server unreachable, the very defaults instance comes back, not a copy.
			Assert.Same(defaults, provider.GetAnalyticsProperties(defaults));
			_servers.Delay = TimeSpan.FromSeconds(5);
			// The server delay runs before its host check, so this 100 ms client timeout fires
			// first and the timeout path also returns the defaults.
			var impatient = new HttpClient(_servers) { Timeout = TimeSpan.FromMilliseconds(100) };
			Assert.Same(defaults, new AnalyticsPropertiesProvider(impatient, new Caller()).GetAnalyticsProperties(defaults));
		}

		[Theory]
		[InlineData("Var_FS", "PP_classic_FS")]
		[InlineData("fs", "PP_classic_FS")]
		[InlineData("B", "PP")]
		public void PayPalClickLabelTellsFastSpringVariants(string variant, string label)
		{
			// "Var_FS" and "fs" both count as FastSpring variants and get PP_classic_FS, while "B"
			// gets PP; Action appends the variant unchanged.
			Assert.Equal(label, new InfinitePackPayPalOneYearClickEvent(variant).Label);
			Assert.Equal("pay_selected_one_year_" + variant, new InfinitePackPayPalOneYearClickEvent(variant).Action);
			Assert.Equal(label, new InfinitePackPayPalUnlimitedClickEvent(variant).Label);
		}
	}
}
