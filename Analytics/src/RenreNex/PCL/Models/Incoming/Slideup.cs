/*
 * Carries a slideup's text, extras, side, click action, optional Uri, dismiss type and duration,
 * together with campaign and card ids. The internal constructor normalizes its input: a URI action
 * without a Uri becomes NONE, and a duration of zero or less becomes the default. LogImpression
 * and LogClick each record their analytics event at most once through the session controller. The
 * public constructor supplies no ids or controller, so both log methods return false for slideups
 * built that way.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Analytics.Data;

namespace RenreNex.PCL.Models.Incoming
{
    /// <summary>
    /// This object represents a message displayed to the user through a banner-like UI element that slides up from a chosen side of the screen.
    /// </summary>
    public class Slideup
    {
        /// <summary>
        /// The duration used whenever Duration is set to zero or less.
        /// </summary>
        internal const int s_DefaultDuration = 5000;

        private int _duration;
        /// <summary>
        /// May be null, as with the public constructor; both log methods then return false.
        /// </summary>
        private readonly ISessionController _garriniaManager;
        /// <summary>
        /// These flags are set only after RecordEvent, so an attempt that records nothing can be
        /// retried.
        /// </summary>
        private bool _impressionLogged;
        private bool _clickLogged;

        public string Message
        {
            get;
            set;
        }

        public Dictionary<string, string> Extras
        {
            get;
            private set;
        }

        public SlideFrom SlideFrom
        {
            get;
            set;
        }

        public ClickAction ClickAction
        {
            get;
            private set;
        }

        public Uri Uri
        {
            get;
            private set;
        }

        public DismissType DismissType
        {
            get;
            set;
        }

        public int Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                // For example, -1 and 0 both become 5000, while 3000 stays 3000.
                _duration = (value <= 0) ? s_DefaultDuration : value;
            }
        }

        internal string CampaignId
        {
            get;
            set;
        }

        internal string CardId
        {
            get;
            set;
        }

        internal Slideup(string message, Dictionary<string, string> extras, SlideFrom slideFrom, ClickAction clickAction, Uri uri, DismissType dismissType, int duration, string campaignId, string cardId, ISessionController garriniaManager)
        {
            Message = message;
            Extras = extras;
            this.SlideFrom = slideFrom;
            this.ClickAction = clickAction;
            Uri = uri;
            // Uri must be assigned before this check; a URI action with no target falls back to
            // NONE.
            if (this.ClickAction == (ClickAction.URI) && Uri == null)
            {
                this.ClickAction = (ClickAction.NONE);
            }
            this.DismissType = dismissType;
            Duration = duration;
            CampaignId = campaignId;
            CardId = cardId;
            _garriniaManager = garriniaManager;
            _impressionLogged = false;
            _clickLogged = false;
        }

        public Slideup(string message, SlideFrom slideFrom, DismissType dismissType, int duration)
            : this(message, new Dictionary<string, string>(), slideFrom, ClickAction.NONE, null, dismissType, duration, null, null, null)
        { }

        public void SetClickActionToNewsFeed()
        {
            Uri = null;
            ClickAction = ClickAction.NEWS_FEED;
        }

        /// <summary>
        /// A null uri leaves both ClickAction and Uri unchanged and returns false.
        /// </summary>
        public bool SetClickActionToUri(Uri uri)
        {
            if (uri == null)
            {
                return false;
            }
            ClickAction = ClickAction.URI;
            Uri = uri;
            return true;
        }

        public void SetClickActionToNone()
        {
            Uri = null;
            ClickAction = ClickAction.NONE;
        }

        public bool LogImpression()
        {
            // Goes on when at least one of CampaignId and CardId is non-blank; for example,
            // CampaignId "" with CardId "c1" passes.
            if (!(string.IsNullOrWhiteSpace(CampaignId) && string.IsNullOrWhiteSpace(CardId)))
            {
                if (!_impressionLogged)
                {
                    if (_garriniaManager != null)
                    {
                        var slideupImpressionEvent = AnalyticsEvent.CreateSlideupImpression(CampaignId, CardId);
                        // Data is read as a JContainer, and an event with no entries is not
                        // recorded.
                        if (slideupImpressionEvent != null && ((JContainer)slideupImpressionEvent.Data).Count != 0)
                        {
                            _garriniaManager.RecordEvent(slideupImpressionEvent);
                            _impressionLogged = true;
                            // True only when an event was recorded on this call.
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool LogClick()
        {
            // Follows the same id, once-only and controller checks as LogImpression, with its own
            // flag.
            if (!(string.IsNullOrWhiteSpace(CampaignId) && string.IsNullOrWhiteSpace(CardId)))
            {
                if (!_clickLogged)
                {
                    if (_garriniaManager != null)
                    {
                        var slideupClickEvent = AnalyticsEvent.CreateSlideupClick(CampaignId, CardId);
                        if (slideupClickEvent != null && ((JContainer)slideupClickEvent.Data).Count != 0)
                        {
                            _garriniaManager.RecordEvent(slideupClickEvent);
                            _clickLogged = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
