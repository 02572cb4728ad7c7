using System;
using UnityEngine;

/// <summary>
/// A sprite that shows one sprite name per state; a state's number is its index.
/// </summary>
public class StatefulSprite : MonoBehaviour
{
    public UISprite Sprite;
    public string[] StateSprites;

    public int State { get; private set; }

    public void SetupState(Enum state)
    {
        SetupState(Convert.ToInt32(state));
    }

    public void SetupState(int state)
    {
        State = state;
        if (State < StateSprites.Length)
        {
            Sprite.spriteName = StateSprites[State];
        }
    }
}
