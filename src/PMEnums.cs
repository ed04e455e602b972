/*
 * Plugin enums for functionality, platform and Facebook site. Provider priority runs from 1
 * (on_start) to 4 (never) and provider type from 1 to 3, so a default 0 matches neither.
 */
using UnityEngine;

public enum PMFunctionality {banners, interestitials, videos, more_games, offer_walls, interactive_icons, game_center}
public enum PMProviderPriority {on_start = 1, on_idle = 2, on_demand = 3, never = 4}
public enum PMProviderType {utility = 1, ad = 2, mix = 3}

public enum PMPlatform {ios, editor, wp8, android, amazon}

public enum PMFBSite {valtaro}
