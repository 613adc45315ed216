/*
 * Records whether banner and interstitial setup was called using two static flags: Init and
 * Destroy set and clear one, InitInterstitial and DestroyInterstitial the other, and the query
 * methods report them.
 */
using System;

namespace PubCenterPlugin
{
    public class Bridge
    {
        public enum VerticalPosition
        {
            TOP,
            CENTER,
            BOTTOM
        }

        public enum HorizontalPosition
        {
            LEFT,
            CENTER,
            RIGHT,
            STRETCH
        }

        /// <summary>
        /// Static, so shared by every caller; repeated Init calls leave it true until Destroy runs.
        /// </summary>
        private static bool IsInit = false;
        private static bool IsInterInit = false;

        /// <summary>
        /// Arguments are neither stored nor checked, so even null IDs mark the bridge initialized.
        /// </summary>
        public static void Init(string ApplicationId, string AdUnitID, VerticalPosition VerticalPosition,
            HorizontalPosition HorizontalPosition)
        {
            IsInit = true;
        }

        public static void InitInterstitial(string AdUnitID)
        {
            IsInterInit = true;
        }

        public static void ShowInterstitial() { }

        public static bool IsInterstitialInitialized()
        {
            return IsInterInit;
        }

        public static void DestroyInterstitial() { IsInterInit = false; }

        public static bool IsInitialized()
        {
            return IsInit;
        }

        public static void Destroy() { IsInit= false; }

        public static void ShowBanner() { }

        public static void HideBanner() { }
    }
}
