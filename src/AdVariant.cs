public enum AdVariant {DEFAULT}
