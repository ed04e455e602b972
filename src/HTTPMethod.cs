public enum HTTPMethod {GET}
