using System;

namespace AudienceNetwork
{
		/// <summary>
		/// Implicit values 0, 1 and 2; the number in each name is a height, not the stored value.
		/// </summary>
		public enum AdSize
		{
				BANNER_HEIGHT_50,
				BANNER_HEIGHT_90,
				RECTANGLE_HEIGHT_250
		}
  	/**
     * Delegate type used for handling all success callbacks from the FBAdView
     * native width plugins.
     */
    public delegate void FBAdViewBridgeCallback ();

    /**
     * Delegate type used for handling all failure callbacks from the FBAdView
     * native width plugins.
     */
    public delegate void FBAdViewBridgeErrorCallback (string error);

    /**
     * Delegate type used for handling all success callbacks from the FBInterstitialAd
     * native width plugins.
     */
    public delegate void FBInterstitialAdBridgeCallback ();

    /**
     * Delegate type used for handling all failure callbacks from the FBInterstitialAd
     * native width plugins.
     */
    public delegate void FBInterstitialAdBridgeErrorCallback (string error);

    /**
     * Delegate type used for handling all success callbacks from the FBNativeAd
     * native width plugins.
     */
    public delegate void FBNativeAdBridgeCallback ();

    /**
     * Delegate type used for handling all failure callbacks from the FBNativeAd
     * native width plugins.
     */
    public delegate void FBNativeAdBridgeErrorCallback (string error);

    /**
     * Delegate type used for handling all validation callbacks from the FBNativeAdHandler
     * native width plugins.
     */
    public delegate void FBNativeAdHandlerValidationCallback (bool success);

    /**
     * Interface for calling SDK AdSettings methods natively.
     */
    internal interface IAdSettingsBridge
    {
        /// <summary>
        /// Both members return void, so callers get no success or failure result.
        /// </summary>
        void addTestDevice (string deviceID);
        void setUrlPrefix (string urlPrefix);
    }

		/// <summary>
		/// These mirror the public callback delegates with an extra leading int uniqueId. In the
		/// error variants the error string comes second, so a handler written for the public
		/// signature does not match these.
		/// </summary>
		internal delegate void FBAdViewBridgeExternalCallback (int uniqueId);

		internal delegate void FBAdViewBridgeErrorExternalCallback (int uniqueId, string error);

		internal delegate void FBInterstitialAdBridgeExternalCallback (int uniqueId);

		internal delegate void FBInterstitialAdBridgeErrorExternalCallback (int uniqueId, string error);

		internal delegate void FBNativeAdBridgeErrorExternalCallback (int uniqueId, string error);

		internal delegate void FBNativeAdBridgeExternalCallback (int uniqueId);
}
