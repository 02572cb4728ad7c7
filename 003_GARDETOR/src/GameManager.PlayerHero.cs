public partial class GameManager
{
    /// <summary>
    /// The hero of the lobby scene.
    /// </summary>
    public PlayerHero playerHero;
}
