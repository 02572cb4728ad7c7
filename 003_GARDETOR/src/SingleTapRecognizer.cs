/*
 * Raises Finished with the touch position on the frame a lone touch begins; a finger landing while
 * another is down doesn't count.
 */
using System;
using UnityEngine;

public class SingleTapRecognizer
{
    public event Action<Vector2> Finished;

    public SingleTapRecognizer() {}

    public void Recognize()
    {
        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                var handler = Finished;
                if (handler != null) handler(touch.position);
            }
        }
    }
}
