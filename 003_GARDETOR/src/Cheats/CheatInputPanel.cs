using System;
using UnityEngine;

namespace Cheats
{
    /// <summary>
    /// The cheat panel's text input: a submit hands the edited text to the cheat.
    /// </summary>
    public class CheatInputPanel : MonoBehaviour
    {
        public UIInput input;

        public void ShowInputWidget(Action<string> onInput, string value)
        {
            input.value = value;
            EventDelegate.Set(input.onSubmit, () => onInput(input.value));
        }
    }
}
