/*
 * Lists the kinds of entries an about page can show. Each kind carries a Description attribute
 * saying what selecting it does: plain text or a header, opening mail or browser pages, or
 * clearing stored past or future events.
 */
using System.ComponentModel;

namespace Countdown.Mobile.Core.Enumerations
{
    public enum AboutItemType
    {
        /// <summary>
        /// Members take the implicit values 0 to 8 in declaration order, so reordering them changes
        /// every stored or compared number.
        /// </summary>
        [Description("Standard informational item")]
        Generic,
        [Description("Launch email app with pre-applied content")]
        SendFeedback,
        [Description("Launch default browser to app rating page")]
        RateTheApp,
        [Description("Launch default browser app developer's website")]
        VisitWebsite,
        [Description("Launch default browser and visit Google MaterialIcons website")]
        GoogleIcons,
        [Description("Launch default browser and visit required font resource pages")]
        FontData,
        [Description("Clear all future events, including recurring events, from the app's memory")]
        ClearFutureEvents,
        [Description("Clear all past events from the app's memory")]
        ClearPastEvents,
        [Description("Display header with optional icon")]
        Header
    }
}
