/// <summary>
/// The coins won, rising from where they were won.
/// </summary>
public class CoinsAnim : RewardAnim<CoinsAnim>
{
}
