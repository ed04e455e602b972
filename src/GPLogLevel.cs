public enum GPLogLevel {ERROR, WARNING, INFO, VERBOSE}
