/// <summary>
/// The energy cubes won, rising from where they were won.
/// </summary>
public class CubesAnim : RewardAnim<CubesAnim>
{
}
