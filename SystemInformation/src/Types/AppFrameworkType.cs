/*
 * Kinds of purpose a framework serves, with Unknown as zero and default; BugReporting and
 * UserAcquisition get spaced display names through Description.
 */
using System.ComponentModel;

namespace SystemInformation.Types
{
    public enum AppFrameworkType
    {
        Unknown,

        Ads,

        Analytics,

        Benchmarking,

        Billing,

        [Description("Bug reporting")]
        BugReporting,

        Credentials,

        Distribution,

        Feedback,

        Notifications,

        Social,

        Support,

        Tracking,

        [Description("User acquisition")]
        UserAcquisition,

        Misc,
    }
}
