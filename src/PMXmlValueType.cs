/// <summary>
/// Kinds of remote XML values, from standard (0) to other (4).
/// </summary>
public enum PMXmlValueType { standard, valvitix_prompt, sequence, more_games, other }
