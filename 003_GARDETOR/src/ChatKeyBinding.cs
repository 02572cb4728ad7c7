/// <summary>
/// Overrides the key binding's submit with an empty body, so submitting through this binding does
/// nothing.
/// </summary>
public class ChatKeyBinding : UIKeyBinding
{
    protected override void OnSubmit()
    {
    }
}
