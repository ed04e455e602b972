public enum BannerPosition {up_left, up_center, up_right, bottom_left, bottom_center, bottom_right}
