// Stand-in for NGUI's UIKeyBinding: pressing its key submits, which clicks the object it sits on.
using UnityEngine;

public class UIKeyBinding : MonoBehaviour
{
    public KeyCode keyCode = KeyCode.None;

    protected virtual void Update()
    {
        if (keyCode != KeyCode.None && Input.GetKeyDown(keyCode))
        {
            OnSubmit();
        }
    }

    protected virtual void OnSubmit()
    {
        gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
