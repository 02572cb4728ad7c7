/// <summary>
/// Three body parts: Corpse is zero, Legs one, Head two.
/// </summary>
public enum BodyPart
{
	Corpse,
    Legs,
    Head,
}
