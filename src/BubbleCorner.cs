public enum BubbleCorner {left_top, left_bottom, right_top, right_bottom}

public delegate void BubbleAction (BubbleAd bubble);
