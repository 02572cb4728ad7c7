/// <summary>
/// The battle client's view of the fight. The battle client that sets the local player is not part
/// of this repo, so outside a fight (and here always) the local player is null.
/// </summary>
public static class TransportHelper
{
    public class Player
    {
        public int Id;
        public BeltItemsHelper beltItemsHelper;
        public System.Collections.Generic.Dictionary<string, EffectVO> effects = new System.Collections.Generic.Dictionary<string, EffectVO>();
    }

    public static Player LocalPlayer { get; set; }
}
