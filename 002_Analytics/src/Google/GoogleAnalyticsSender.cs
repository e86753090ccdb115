/*
 * Turns application analytics events into hits for the public Google Analytics collect endpoint
 * and posts them without waiting for a reply. Send matches the event's runtime type to a tracking
 * property, category, action and optional label, and some events fan out into two hits. Each hit
 * goes into a GoogleAnalyticsEventInfo, is turned into form content, and is posted. The pending
 * post is kept in a shared list guarded by a lock until it finishes. Wizard-style events pass
 * through a per-instance key set so each wizard session reports them once. At shutdown the list is
 * snapshotted and the host waits a bounded time for the posts to finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.Google.DSL;
using Analytics.Events;
using Analytics.Events.FAC;
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using Analytics.Events.ProductUpdater;
using Common.Tools;

namespace Analytics.Google
{
	/// <summary>
	/// Single sender for all event kinds. Every hit carries the client id given at construction,
	/// and the HttpClient is shared by every request it starts.
	/// </summary>
	public class GoogleAnalyticsSender : IAnalyticsSender, IApplicationShutdownHandler
	{
		/// <summary>
		/// Fields of one hit before it is encoded. Only this class builds and reads it, through the
		/// two SendGoogleAnalyticsEvent overloads.
		/// </summary>
		private class GoogleAnalyticsEventInfo
		{
			public string TrackingId { get; }

			public string Category { get; }

			public string Action { get; }

			public string Label { get; }

			/// <summary>
			/// The property has no setter, but the list is created in the constructor and can be
			/// filled by a nested collection initializer, as SendApplicationLaunchEvent does. The
			/// order of the entries is the order they are handed to the content builder.
			/// </summary>
			public IList<string> CustomDimensions { get; }

			/// <summary>
			/// Settable so an object initializer can mark a hit as opening or closing a session. It
			/// stays None unless set.
			/// </summary>
			public SessionControl SessionControl { get; set; }

			/// <summary>
			/// Label defaults to null for hits that have none. Dimensions start empty and session
			/// control starts at None, so a plain event adds neither.
			/// </summary>
			public GoogleAnalyticsEventInfo(string trackingId, string category, string action, string label = null)
			{
				TrackingId = trackingId;
				Category = category;
				Action = action;
				Label = label;
				CustomDimensions = new List<string>();
				SessionControl = SessionControl.None;
			}
		}

		/// <summary>
		/// Session flag for a hit. None means no session value is passed to the builder; Start and
		/// End are sent as their lower-cased names.
		/// </summary>
		private enum SessionControl
		{
			None,
			Start,
			End
		}

		/// <summary>
		/// Every hit is posted to this one address. Only the tracking id decides which property
		/// receives it.
		/// </summary>
		private const string GoogleAnalyticsApiUrl = "http://www.google-analytics.com/collect";

		/// <summary>
		/// Injected and shared by all posts; this class never disposes it.
		/// </summary>
		private readonly HttpClient _httpClient;
		/// <summary>
		/// Identifies this installation. It is attached unchanged to every hit sent by this
		/// instance.
		/// </summary>
		private readonly string _clientId;

		#region Tracking IDs

		/// <summary>
		/// Tracking properties. Each case in Send picks one, which decides where the hit is
		/// recorded. Several unrelated event families share the gold pack property.
		/// </summary>
		private const string GoldPackSalesPipelineTrackingId = "YOUR_GOLD_PACK_TRACKING_ID";
		private const string SubtitlesPackTrackingId = "YOUR_SUBTITLES_PACK_TRACKING_ID";
		private const string FvcExperimentsTrackingId = "YOUR_FVC_EXPERIMENTS_TRACKING_ID";
		private const string FvcPackBannedKeysTrackingId = "YOUR_FVC_PACK_BANNED_KEYS_TRACKING_ID";
		private const string FvdPremiumPackTrackingId = "YOUR_FVD_PREMIUM_PACK_TRACKING_ID";
		private const string FvdExperimentsTrackingId = "YOUR_FVD_EXPERIMENTS_TRACKING_ID";
		private const string FvdStatTrackingId = "YOUR_FVD_STAT_TRACKING_ID";
		private const string ProductUpdaterTrackingId = "YOUR_PRODUCT_UPDATER_TRACKING_ID";
		private const string FacExperimentsTrackingId = "YOUR_FAC_EXPERIMENTS_TRACKING_ID";

		#endregion

		#region Categories

		/// <summary>
		/// Event category strings, sent as given. A few of these are also used as the category of
		/// hits from other products' properties, such as Trial under the premium pack property.
		/// </summary>
		private const string NPS = "NPS";
		private const string CommonActivationWindow = "Common Activation Window";
		private const string WatermarkExperiment = "A/B_Test_Video_logo";
		private const string SpeedPack = "Speed Pack";
		private const string WebPack = "Web Pack";
		private const string SubtitlesPack = "Subtitles Pack";
		private const string LicenseServerStatusInaccessibility = "License Server Status Inaccessibility";
		private const string SalesPipeline = "Sales Pipeline";
		private const string CustomWatermark = "Custom Watermark";
		private const string Tier2PriceEuro = "A/B_Test_Tier_2_price_euro";
		private const string ReactivateKey = "ReactivationKey";
		private const string ParsingErrors = "ParsingErrors";
		private const string DecelerationExperiment = "A/B_Test_Deceleration_Paid_vs_Free";
		private const string Download = "Download";
		private const string Deceleration = "Deceleration";
		private const string PremiumPack = "Premium Pack";
		private const string PremiumConversion = "Premium Conversion";
		private const string RemoveBranding = "Remove Branding";
		private const string PushOffer = "Push offer";
		private const string DDL = "DDL";
		private const string Gift = "Gift_Web_Pack";
		private const string TrialExperiment = "A/B_Test_Trial_vs_Paid";
		private const string SubscriptionExperiment = "A/B_Test_Subscription_vs_Paid";
		private const string SubscriptionThreePricesExperiment = "A/B_Test_Subscription_3prices_vs_Paid";
		private const string Trial = "Trial";
		private const string SubscriptionThreePrices = "Subscription_3prices";
		private const string BusinessUsers = "Business users";
		private const string PacksBans = "FVC PacksBans";
		private const string Launch = "Launch";
		private const string PaypalVsFastspringExperiment = "PP vs Classic FS";

		#endregion

		/// <summary>
		/// Posts that have started but whose continuation has not run yet. Added in
		/// AddRunningRequest, removed in RemoveRunningRequest, and read as a snapshot at shutdown,
		/// always under _locker.
		/// </summary>
		private readonly List<Task> _runningRequests = new List<Task>();
		/// <summary>
		/// Keys of once-only events already sent, built by GetEventKey. Nothing removes entries, so
		/// it grows for the life of the instance, and a key is never reported a second time.
		/// </summary>
		private readonly HashSet<string> _eventHashes = new HashSet<string>();
		/// <summary>
		/// Guards _runningRequests only, because continuations from the thread pool change it while
		/// other threads add to it.
		/// </summary>
		private readonly object _locker = new object();

		/// <summary>
		/// Stores its arguments as given. No request is made until Send matches an event.
		/// </summary>
		public GoogleAnalyticsSender(HttpClient httpClient, string clientId)
		{
			_httpClient = httpClient;
			_clientId = clientId;
		}

		/// <summary>
		/// Gives hits still in flight a chance to reach the server before the process exits,
		/// waiting at most ten seconds in total.
		/// </summary>
		public void HandleApplicationShutdown()
		{
			try
			{
				Task[] runningRequests;
				// Copy under the lock. Continuations keep removing finished tasks from the list,
				// so waiting on the live list could see it change mid-read.
				lock (_locker)
				{
					runningRequests = _runningRequests.ToArray();
				}

				// Returns early once every snapshotted task completes. An empty snapshot returns
				// at once. The bool showing whether the timeout was hit is ignored. Posts started
				// after the snapshot are not waited for.
				Task.WaitAll(runningRequests, TimeSpan.FromSeconds(10));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns true when the event's type matches a case and its hits have been started, and
		/// false for any other type, with nothing sent. The result does not report whether the
		/// server accepted the hit. Cases are tested top to bottom and the first matching type
		/// wins, so a new case placed after a case for one of its base types would never be
		/// reached.
		/// </summary>
		public bool Send(IEvent @event)
		{
			switch (@event)
			{
				// The rating goes out as its string form in the label, for example a Rate of 9
				// becomes "9".
				case FeedbackSentEvent feedbackSentEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "send_feedback",
						feedbackSentEvent.Rate.ToString());
					break;
				case FeedbackBannerClosedEvent feedbackBannerClosedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "close_banner");
					break;
				case FeedbackBannerShownEvent feedbackBannerShownEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_banner");
					break;
				case ShareWithFriendsBannerShownEvent shareWithFriendsBannerShownEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_share_banner");
					break;
				case ShareWithFriendsSocialButtonClickEvent shareWithFriendsSocialButtonClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "click_share",
						shareWithFriendsSocialButtonClickEvent.SocialNetwork);
					break;
				case LicenseKeyActivatedInCommonActivationWindowEvent licenseKeyActivatedInCommonActivationWindowEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "activation",
						licenseKeyActivatedInCommonActivationWindowEvent.ApplicationShortName);
					break;
				case CommonActivationWindowClosedEvent commonActivationWindowClosedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "close_window",
						commonActivationWindowClosedEvent.ApplicationShortName);
					break;
				case ToolbarActivateKeyButtonClickedEvent toolbarActivateKeyButtonClickedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "show_window",
						toolbarActivateKeyButtonClickedEvent.ApplicationShortName);
					break;
				case ExperimentWatermarkOnAppStartEvent experimentWatermarkOnAppStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WatermarkExperiment,
						experimentWatermarkOnAppStartEvent.VariantLogo);
					break;
				case ExperimentWatermarkOnAppFirstStartEvent experimentWatermarkOnAppFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WatermarkExperiment,
						experimentWatermarkOnAppFirstStartEvent.CaseName);
					break;
				// Show-form events go through the once path keyed by event type plus wizard
				// session id. A form reopened in the same session is not counted again, but a new
				// session counts it once more.
				case GiraffeGoldPackShowFormEvent giraffeGoldPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeGoldPackShowFormEvent), GoldPackSalesPipelineTrackingId,
						SalesPipeline, "sale_gold", "show_gold_purchase_form_85%");
					break;
				case GiraffeGoldPackPayPalClickEvent giraffeGoldPackPayPalClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "paypal_85%");
					break;
				case GiraffeGoldPackFastSpringClickEvent giraffeGoldPackFastSpringClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "card_85%");
					break;
				case GiraffeSubtitlesPackShowFormEvent giraffeSubtitlesPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeSubtitlesPackShowFormEvent), SubtitlesPackTrackingId,
						SubtitlesPack, "sale_sub", "show_sub_purchase_form_85%");
					break;
				case GiraffeSubtitlesPackPayPalClickEvent giraffeSubtitlesPackPayPalClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "paypal_85%");
					break;
				case GiraffeSubtitlesPackFastSpringClickEvent giraffeSubtitlesPackFastSpringClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "card_85%");
					break;
				case GiraffeSpeedPackShowFormEvent giraffeSpeedPackShowFormEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack",
						"show_speed_pack_purchase_form_45%");
					break;
				// Both speed pack show events send the same category, action and label. Only this
				// one is limited to one hit per wizard session; the case above sends on every
				// call.
				case GiraffeSpeedPackShowFormOnceEvent giraffeSpeedPackShowFormOnceEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeSpeedPackShowFormOnceEvent),
						GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack",
						"show_speed_pack_purchase_form_45%");
					break;
				case GiraffeSpeedPackSaleEvent giraffeSpeedPackSaleEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack",
						giraffeSpeedPackSaleEvent.CodePaymentSystem);
					break;
				case GiraffeWebPackShowFormEvent giraffeWebPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackShowFormEvent), GoldPackSalesPipelineTrackingId,
						WebPack, "sale_web_pack", "show_web_pack_purchase_form");
					break;
				// Payment-choice clicks for the web pack are also limited per wizard session, so
				// repeated clicks on the same method in one session give a single hit. Other
				// payment clicks in this switch send every time.
				case WebPackPayPalClickEvent webPackPayPalClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(webPackPayPalClickEvent), GoldPackSalesPipelineTrackingId, WebPack,
						"pay_selected", "paypal");
					break;
				case WebPackFastspringClickEvent webPackFastspringClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(webPackFastspringClickEvent), GoldPackSalesPipelineTrackingId, WebPack,
						"pay_selected", "card");
					break;
				case GiraffeWebPackPayPalClickEvent giraffeWebPackPayPalClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackPayPalClickEvent), GoldPackSalesPipelineTrackingId,
						WebPack, "sale_web_pack", "paypal");
					break;
				case GiraffeWebPackFastspringClickEvent giraffeWebPackFastspringClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackFastspringClickEvent),
						GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "card");
					break;
				case LicenseServerStatusInaccessibilityEvent licenseServerStatusInaccessibilityEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, LicenseServerStatusInaccessibility,
						"host_server_changed_v2");
					break;
				case GoldPackShowWizardFromMenuEvent goldPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId,
						SalesPipeline, "show_gold_purchase_form", "2_prices_help");
					break;
				case GoldPackShowWizardFromAdsEvent goldPackShowWizardFromAdsEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromAdsEvent), GoldPackSalesPipelineTrackingId,
						SalesPipeline, "show_gold_purchase_form", "2_prices_main_banner_install");
					break;
				case GoldPackShowWizardFromDvdEvent goldPackShowWizardFromDvdEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromDvdEvent), GoldPackSalesPipelineTrackingId,
						SalesPipeline, "show_gold_purchase_form", "2_prices_DVD");
					break;
				case GoldPackShowWizardFromConversionEvent goldPackShowWizardFromConversionEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromConversionEvent),
						GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_conversion");
					break;
				// Gold pack show events from different sources differ only in label, and this one
				// sends no label. Each event type has its own key, so showing the wizard from two
				// sources in one session gives two hits.
				case GoldPackShowWizardEvent goldPackShowWizardEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardEvent), GoldPackSalesPipelineTrackingId,
						SalesPipeline, "show_gold_purchase_form");
					break;
				case GoldPackShowWizardFromCustomWatermarkEvent goldPackShowWizardFromCustomWatermarkEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromCustomWatermarkEvent),
						GoldPackSalesPipelineTrackingId, CustomWatermark, "show_purchase_form");
					break;
				case CustomWatermarkShowBannerEvent customWatermarkShowBannerEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CustomWatermark, "show_banner");
					break;
				// The category depends on the event's custom watermark flag through
				// GetCategoryForCustomWatermarkTaggedEvent. The action carries the price tier and
				// the label the payment method.
				case GoldPackFastSpringOneYearClickEvent goldPackFastSpringOneYearClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
						GetCategoryForCustomWatermarkTaggedEvent(goldPackFastSpringOneYearClickEvent), "gold_9_price_selected",
						"card");
					break;
				case GoldPackFastSpringUnlimitedClickEvent goldPackFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
						GetCategoryForCustomWatermarkTaggedEvent(goldPackFastSpringUnlimitedClickEvent), "gold_19_price_selected",
						"card");
					break;
				case GoldPackPayPalOneYearClickEvent goldPackPayPalOneYearClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
						GetCategoryForCustomWatermarkTaggedEvent(goldPackPayPalOneYearClickEvent), "gold_9_price_selected", "paypal");
					break;
				case GoldPackPayPalUnlimitedClickEvent goldPackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
						GetCategoryForCustomWatermarkTaggedEvent(goldPackPayPalUnlimitedClickEvent), "gold_19_price_selected",
						"paypal");
					break;
				case SubtitlesPackShowWizardFromMenuEvent subtitlesPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMenuEvent), SubtitlesPackTrackingId,
						SubtitlesPack, "show_purchase_form", "2_prices_help");
					break;
				case SubtitlesPackShowWizardFromAdsEvent subtitlesPackShowWizardFromAdsEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromAdsEvent), SubtitlesPackTrackingId,
						SubtitlesPack, "show_purchase_form", "2_prices_install");
					break;
				case SubtitlesPackShowWizardFromEditorEvent subtitlesPackShowWizardFromEditorEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromEditorEvent),
						SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_editor");
					break;
				case SubtitlesPackShowWizardFromConversionEvent subtitlesPackShowWizardFromConversionEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromConversionEvent),
						SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_conversion");
					break;
				case SubtitlesPackShowWizardFromMainWindowEvent subtitlesPackShowWizardFromMainWindowEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMainWindowEvent),
						SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_main_window");
					break;
				case SubtitlesPackShowWizardEvent subtitlesPackShowWizardEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardEvent), SubtitlesPackTrackingId,
						SubtitlesPack, "show_purchase_form");
					break;
				case SubtitlesPackFastSpringOneYearClickEvent subtitlesPackFastSpringOneYearClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected",
						"card");
					break;
				case SubtitlesPackFastSpringUnlimitedClickEvent subtitlesPackFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected",
						"card");
					break;
				case SubtitlesPackPayPalOneYearClickEvent subtitlesPackPayPalOneYearClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected",
						"paypal");
					break;
				case SubtitlesPackPayPalUnlimitedClickEvent subtitlesPackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected",
						"paypal");
					break;
				case ExperimentPriceTier2EuroEvent experimentPriceTier2EuroEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Tier2PriceEuro,
						experimentPriceTier2EuroEvent.CurrencyVariant);
					break;
				case ReactivateKeyShowEvent reactivateKeyShowEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_button");
					break;
				case ReactivateKeySuccessEvent reactivateKeySuccessEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_success");
					break;
				case ReactivateKeyFailedEvent reactivateKeyFailedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_fail");
					break;
				case YoutubeParsingFailedEvent youtubeParsingFailedEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "parse",
						youtubeParsingFailedEvent.ErrorUrl);
					break;
				case ExperimentDecelerationOnAppFirstStartEvent experimentDecelerationOnAppFirstStartEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, DecelerationExperiment,
						experimentDecelerationOnAppFirstStartEvent.Variant);
					break;
				case ExperimentTrialOnAppFirstStartEvent experimentTrialOnAppFirstStartEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, TrialExperiment,
						experimentTrialOnAppFirstStartEvent.Variant);
					break;
				case ExperimentSubscriptionOnAppFirstStartEvent experimentSubscriptionOnAppFirstStartEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, SubscriptionExperiment,
						experimentSubscriptionOnAppFirstStartEvent.Variant);
					break;
				case ExperimentSubscriptionThreePricesOnAppFirstStartEvent experimentSubscriptionThreePricesOnAppFirstStartEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, SubscriptionThreePricesExperiment,
						experimentSubscriptionThreePricesOnAppFirstStartEvent.Variant);
					break;
				case MaxDownloadsCountAtSameTimeEvent maxDownloadsCountAtSameTimeEvent:
					// The count goes out as text in the label, for example a Count of 3 becomes
					// "3".
					SendGoogleAnalyticsEvent(FvdStatTrackingId, Download, "download", maxDownloadsCountAtSameTimeEvent.Count.ToString());
					break;
				// Premium pack events are handed to helpers that choose the category from the
				// event's origin and then add a second, Trial hit.
				case PremiumPackShowPurchaseFormEvent premiumPackShowPurchaseFormEvent:
					SendPremiumPackShowPurchaseFormEvent(premiumPackShowPurchaseFormEvent);
					break;
				// Sends two hits: one under Remove Branding labelled with the origin, and one
				// under Trial marking a paid banner shown for remove branding. The next two cases
				// pair hits in the same way for each price tier.
				case RemoveBrandingShowPurchaseFormEvent removeBrandingShowPurchaseFormEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, RemoveBranding, "show_purchase_form",
						removeBrandingShowPurchaseFormEvent.EventOrigin);
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "show_paid_banner", "remove_branding");
					break;
				case PremiumPackOneYearClickEvent premiumPackOneYearClickEvent:
					SendPremiumPackOneYearClickEvent(premiumPackOneYearClickEvent);
					break;
				case PremiumPackUnlimitedClickEvent premiumPackUnlimitedClickEvent:
					SendPremiumPackUnlimitedClickEvent(premiumPackUnlimitedClickEvent);
					break;
				case RemoveBrandingOneYearClickEvent removeBrandingOneYearClickEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, RemoveBranding, "remove_branding_9_price_selected",
						removeBrandingOneYearClickEvent.PaymentMethod);
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "click_paid_one_year",
						removeBrandingOneYearClickEvent.PaymentMethod);
					break;
				case RemoveBrandingUnlimitedClickEvent removeBrandingUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, RemoveBranding, "remove_branding_19_price_selected",
						removeBrandingUnlimitedClickEvent.PaymentMethod);
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "click_paid_unlimited",
						removeBrandingUnlimitedClickEvent.PaymentMethod);
					break;
				// Discard patterns: these events carry no data that is sent, so only their type
				// decides the fixed action.
				case ShowGiftPopupFromTrayEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "show_tray_popup");
					break;
				case RunFvcWithGiftEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "click_tray_popup");
					break;
				case CloseGiftPopupByCrossEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "close_tray_popup");
					break;
				// Category and action both come from the event itself, so the updater decides what
				// is recorded; no label is sent.
				case CustomProductUpdaterEvent productUpdaterEvent:
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, productUpdaterEvent.Category,
						productUpdaterEvent.Action);
					break;
				case ShowPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "show_offer");
					break;
				case ClickOnPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "click_offer");
					break;
				case CloseByCrossPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "close_offer");
					break;
				case DefaultCardPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "card");
					break;
				case DefaultPaypalPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "paypal");
					break;
				case GiftPopupWindowShownEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "show_success_activation");
					break;
				case ExperimentGiftOnFirstStartEvent experimentGiftOnFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, experimentGiftOnFirstStartEvent.Variant);
					break;
				case TrialShowBannerEvent trialShowBannerEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "show_trial_banner",
						trialShowBannerEvent.Source);
					break;
				case TrialClickRegisterEvent trialClickRegisterEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "click_trial_register",
						trialClickRegisterEvent.Source);
					break;
				// The user type becomes the action and the computer count text becomes the label.
				case BusinessUserDetectEvent businessUserDetectEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, BusinessUsers,
						businessUserDetectEvent.TypeOfUser, businessUserDetectEvent.CountComputersInfo);
					break;
				case ClickPaidOneYearEvent clickPaidOneYearEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "click_paid_one_year",
						clickPaidOneYearEvent.PaymentSystem);
					break;
				case ClickPaidUnlimitedEvent clickPaidUnlimitedEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "click_paid_unlimited",
						clickPaidUnlimitedEvent.PaymentSystem);
					break;
				case ClickSubscriptionOneMonthEvent clickSubscriptionOneMonthEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "click_subscr_1_month",
						clickSubscriptionOneMonthEvent.PaymentSystem);
					break;
				case ClickSubscriptionSixMonthsEvent clickSubscriptionSixMonthsEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "click_subscr_6_months",
						clickSubscriptionSixMonthsEvent.PaymentSystem);
					break;
				case ClickSubscriptionUnlimitedEvent clickSubscriptionUnlimitedEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "click_subscr_unlimited",
						clickSubscriptionUnlimitedEvent.PaymentSystem);
					break;
				case ShowPaidOfferEvent showPaidOfferEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "show_paid_banner",
						showPaidOfferEvent.PackName);
					break;
				case ShowSubscriptionOfferEvent showSubscriptionOfferEvent:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, SubscriptionThreePrices, "show_subscr_banner",
						showSubscriptionOfferEvent.PackName);
					break;
				case GetFreeKeyButtonPressedEvent getFreeKeyButtonPressedEvent:
					SendGoogleAnalyticsEvent(FvcPackBannedKeysTrackingId, PacksBans, "Get Free Key Button Pressed",
						getFreeKeyButtonPressedEvent.Key);
					break;
				// The only event that sets custom dimensions and session control, so it is built
				// by its own helper.
				case ApplicationLaunchEvent applicationLaunchEvent:
					SendApplicationLaunchEvent(applicationLaunchEvent);
					break;
				// The variant is added to the action, for example a variant "B" gives "install_B".
				// The following cases use the same suffix form with a fixed label.
				case ExperimentPayPalVsFastspringEvent experimentPayPalVsFastspringEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						$"install_{experimentPayPalVsFastspringEvent.ExperimentVariant}");
					break;
				case InfinitePackFastSpringOneYearClickEvent infinitePackFastSpringOneYearClickEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						$"pay_selected_one_year_{infinitePackFastSpringOneYearClickEvent.ExperimentVariant}", "FS");
					break;
				case InfinitePackFastSpringUnlimitedClickEvent infinitePackFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						$"pay_selected_unlimited_{infinitePackFastSpringUnlimitedClickEvent.ExperimentVariant}", "FS");
					break;
				// These two take action and label straight from the event rather than building
				// them from the variant.
				case InfinitePackPayPalOneYearClickEvent infinitePackPayPalOneYearClickEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						infinitePackPayPalOneYearClickEvent.Action, infinitePackPayPalOneYearClickEvent.Label);
					break;
				case InfinitePackPayPalUnlimitedClickEvent infinitePackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						infinitePackPayPalUnlimitedClickEvent.Action, infinitePackPayPalUnlimitedClickEvent.Label);
					break;
				case InfinitePackShowBarrierEvent infinitePackShowBarrierEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						$"show_banner_{infinitePackShowBarrierEvent.ExperimentVariant}");
					break;
				// The one case in this experiment family that is limited per wizard session. The
				// action still carries the variant suffix.
				case InfinitePackPurchaseFormShowEvent infinitePackPurchaseFormShowEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(infinitePackPurchaseFormShowEvent),
						FacExperimentsTrackingId, PaypalVsFastspringExperiment,
						$"show_purchase_form_{infinitePackPurchaseFormShowEvent.ExperimentVariant}");
					break;
				// Returning here skips the true below, so unmatched events are reported as not
				// handled.
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Sends a launch hit that opens a session. It carries the short application name as the
		/// first custom dimension and the version as the second.
		/// </summary>
		private void SendApplicationLaunchEvent(ApplicationLaunchEvent applicationLaunchEvent)
		{
			// The nested initializer on CustomDimensions adds both values to the list made in the
			// constructor instead of replacing it, and SessionControl.Start later becomes "start".
			var analyticsEventInfo = new GoogleAnalyticsEventInfo(FvdStatTrackingId, Launch, "Start")
			{
				CustomDimensions =
				{
					applicationLaunchEvent.ShortAppName,
					applicationLaunchEvent.AppVersion
				},
				SessionControl = SessionControl.Start
			};
			SendGoogleAnalyticsEvent(analyticsEventInfo);
		}

		/// <summary>
		/// Sends two hits for an unlimited-price click. First comes a hit whose category and action
		/// follow the origin, then a Trial hit sent for every origin. The payment method is the
		/// label on both.
		/// </summary>
		private void SendPremiumPackUnlimitedClickEvent(PremiumPackUnlimitedClickEvent premiumPackUnlimitedClickEvent)
		{
			// Origins other than the two named cases, including any added later to the enum, fall
			// to the premium pack default.
			switch (premiumPackUnlimitedClickEvent.EventOrigin)
			{
				case PremiumPackEventOrigin.DownloadFasterBanner:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Deceleration, "pay_selected_unlimited",
						premiumPackUnlimitedClickEvent.PaymentMethod);
					break;
				case PremiumPackEventOrigin.SelectPremiumConversionFormat:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "conversion_19_price_selected",
						premiumPackUnlimitedClickEvent.PaymentMethod);
					break;
				default:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "premium_19_price_selected",
						premiumPackUnlimitedClickEvent.PaymentMethod);
					break;
			}

			// Sent after the switch whatever the origin, so each click always records a
			// click_paid_unlimited hit under Trial as well.
			SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "click_paid_unlimited",
				premiumPackUnlimitedClickEvent.PaymentMethod);
		}

		/// <summary>
		/// Same two-hit pattern as the unlimited handler, with the one-year action names. For
		/// example, a download-faster-banner origin paid by card gives "pay_selected_one_year"
		/// under Deceleration and then "click_paid_one_year" under Trial.
		/// </summary>
		private void SendPremiumPackOneYearClickEvent(PremiumPackOneYearClickEvent premiumPackOneYearClickEvent)
		{
			switch (premiumPackOneYearClickEvent.EventOrigin)
			{
				case PremiumPackEventOrigin.DownloadFasterBanner:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Deceleration, "pay_selected_one_year",
						premiumPackOneYearClickEvent.PaymentMethod);
					break;
				case PremiumPackEventOrigin.SelectPremiumConversionFormat:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "conversion_9_price_selected",
						premiumPackOneYearClickEvent.PaymentMethod);
					break;
				default:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "premium_9_price_selected",
						premiumPackOneYearClickEvent.PaymentMethod);
					break;
			}

			SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "click_paid_one_year",
				premiumPackOneYearClickEvent.PaymentMethod);
		}

		/// <summary>
		/// Takes the shared base type, so any event with a premium pack origin could be passed in.
		/// Only PremiumPackShowPurchaseFormEvent is routed here by Send.
		/// </summary>
		private void SendPremiumPackShowPurchaseFormEvent(PremiumPackEventWithOrigin premiumPackShowPurchaseFormEvent)
		{
			// There is no default. An origin not listed sends no origin-specific hit, and only the
			// Trial hit below goes out.
			switch (premiumPackShowPurchaseFormEvent.EventOrigin)
			{
				case PremiumPackEventOrigin.Help:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "show_purchase_form", "2_prices_help");
					break;
				case PremiumPackEventOrigin.Download:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "show_purchase_form",
						"2_prices_download");
					break;
				case PremiumPackEventOrigin.MainPageBanner:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "show_purchase_form",
						"2_prices_install");
					break;
				case PremiumPackEventOrigin.SelectSpeed:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumPack, "show_purchase_form", "2_prices_speed");
					break;
				case PremiumPackEventOrigin.SelectPremiumConversionFormat:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "show_purchase_form",
						"2_prices");
					break;
				case PremiumPackEventOrigin.DownloadFasterBanner:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Deceleration, "show_purchase_form");
					break;
			}

			// Always sent, even when no case above matched, so the Trial count of shown paid
			// banners includes every show event.
			SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, Trial, "show_paid_banner", "premium");
		}

		/// <summary>
		/// Maps the event's custom watermark flag to a category. True gives "Custom Watermark";
		/// false gives "Sales Pipeline".
		/// </summary>
		private string GetCategoryForCustomWatermarkTaggedEvent(CustomWatermarkTaggedEvent @event)
		{
			return @event.IsCustomWatermark ? CustomWatermark : SalesPipeline;
		}

		/// <summary>
		/// Joins the runtime type's full name with the wizard session id. For example, type
		/// "A.B.ShowEvent" with session id 7 gives "A.B.ShowEvent7". A null id adds nothing to the
		/// string, which leaves just the type name.
		/// </summary>
		private string GetEventKey(IWizardSessionId @event)
		{
			return @event.GetType().FullName + @event.WizardSessionId;
		}

		/// <summary>
		/// Sends a hit only the first time a key is seen by this instance. A repeat with the same
		/// key returns quietly.
		/// </summary>
		private void SendGoogleAnalyticsEventOnce(string eventKey, string trackingId, string category, string action,
			string label = null)
		{
			if (_eventHashes.Contains(eventKey))
			{
				return;
			}

			// The key is recorded after the post is started, not after it succeeds. A failed
			// request still counts as sent, and the event is not retried.
			SendGoogleAnalyticsEvent(trackingId, category, action, label);
			_eventHashes.Add(eventKey);
		}

		/// <summary>
		/// Encodes one hit and starts the post without awaiting it. The pending task is tracked so
		/// shutdown can wait for it.
		/// </summary>
		private void SendGoogleAnalyticsEvent(GoogleAnalyticsEventInfo analyticsEventInfo)
		{
			// Start gives "start" and End gives "end"; None gives null so no session value is set.
			string sessionControl = analyticsEventInfo.SessionControl != SessionControl.None
				? analyticsEventInfo.SessionControl.ToString().ToLower()
				: null;

			// Every field goes through the fluent builder, including a null label and an empty
			// dimension list. What it leaves out for those values is decided by the builder.
			FormUrlEncodedContentForGoogleAnalyticsBuilder httpContentForGoogleAnalytics =
				Build.HttpContentForGoogleAnalytics
					.WithTrackingId(analyticsEventInfo.TrackingId)
					.WithClientId(_clientId)
					.WithCategory(analyticsEventInfo.Category)
					.WithAction(analyticsEventInfo.Action)
					.WithLabel(analyticsEventInfo.Label)
					.WithCustomDimensions(analyticsEventInfo.CustomDimensions)
					.WithSessionControl(sessionControl);

			// PostAsync starts the request and returns at once, so Send does not block on the
			// network and does not see a failure here.
			Task<HttpResponseMessage> runningRequestTask =
				_httpClient.PostAsync(GoogleAnalyticsApiUrl, httpContentForGoogleAnalytics);
			// Registered before the continuation below is attached. Removal therefore always comes
			// after the add, even when the request has already finished.
			AddRunningRequest(runningRequestTask);

			// The continuation runs once the task completes, faults or is cancelled, so finished
			// requests leave the list in every case. The response itself is never read.
			runningRequestTask.ContinueWith(task =>
			{
				RemoveRunningRequest(runningRequestTask);
			});
		}

		/// <summary>
		/// Shorthand for a hit with no custom dimensions and no session control, which covers
		/// almost every case in Send.
		/// </summary>
		private void SendGoogleAnalyticsEvent(string trackingId, string category, string action, string label = null)
		{
			SendGoogleAnalyticsEvent(new GoogleAnalyticsEventInfo(trackingId, category, action, label));
		}

		/// <summary>
		/// Appends under the lock so it cannot interleave with removals or with the shutdown
		/// snapshot.
		/// </summary>
		private void AddRunningRequest(Task task)
		{
			lock (_locker)
			{
				_runningRequests.Add(task);
			}
		}

		/// <summary>
		/// Called from the request's continuation, on whatever thread runs it.
		/// </summary>
		private void RemoveRunningRequest(Task result)
		{
			lock (_locker)
			{
				// The membership check makes removing a task that is not in the list a no-op.
				if (_runningRequests.Contains(result))
				{
					_runningRequests.Remove(result);
				}
			}
		}
	}
}
