/*
 * Declares the Adjust SDK operations a platform bridge provides: enabling, lifecycle,
 * configuration, event tracking and device identifiers.
 */
using System;

namespace com.adjust.sdk
{
    public interface IAdjust
    {
        bool isEnabled();

        string getAdid();

        AdjustAttribution getAttribution();

        void onPause();

        void onResume();

        void sendFirstPackages();

        void setEnabled(bool enabled);

        void setOfflineMode(bool enabled);

        void setDeviceToken(string deviceToken);

        void start(AdjustConfig adjustConfig);

        void trackEvent(AdjustEvent adjustEvent);

        string getIdfa();

        void setReferrer(string referrer);

        /// <summary>
        /// Delivers the ad id through a callback rather than a return value.
        /// </summary>
        void getGoogleAdId(Action<string> onDeviceIdsRead);
    }
}
