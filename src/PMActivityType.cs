/// <summary>
/// Provider activity kinds: provider initialization plus show and cache steps for interstitials,
/// banners and video.
/// </summary>
public enum PMActivityType {init_provider, show_interstital, show_banner, show_video, cache_interstital, cache_banner, cache_video}
