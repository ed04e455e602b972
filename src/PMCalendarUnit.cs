public enum PMCalendarUnit {Day, Week}
