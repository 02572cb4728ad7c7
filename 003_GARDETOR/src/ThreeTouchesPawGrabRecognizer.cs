/*
 * Detects three fingers sliding together horizontally. The first frame with exactly three touches
 * records their positions, and each later frame checks that every touch has moved past the minimum
 * distance in the chosen direction. Finished fires once per three-touch contact, and any other
 * touch count resets the recognizer.
 */
using System;
using UnityEngine;

public class ThreeTouchesPawGrabRecognizer
{
    public enum GrabDirection
    {
        Right,
        Left,
    }




    private bool _inProgress;

    private bool _detected;

    private readonly Vector2[] _initialPositions = new Vector2[3];

    private float _minDistance;

    private GrabDirection _grabDirection;

    public event Action Finished;

    public ThreeTouchesPawGrabRecognizer(float minDistance, GrabDirection grabDirection = GrabDirection.Right)
    {
        _minDistance = minDistance;
        _grabDirection = grabDirection;
    }

    public void Recognize()
    {
        if (Input.touchCount == 3)
        {
            if (_detected == false)
            {
                if (_inProgress == false)
                {
                    _initialPositions[0] = Input.GetTouch(0).position;
                    _initialPositions[1] = Input.GetTouch(1).position;
                    _initialPositions[2] = Input.GetTouch(2).position;

                    _inProgress = true;
                }
                else
                {
                    bool detected = true;

                    // Touches are matched to their stored positions by index, and only x is
                    // compared. With a minimum of 300 to the right, moves of 320, 310 and 290
                    // fail, because every touch must pass.
                    for (int i = 0; i < 3; i++)
                    {
                        var touch = Input.GetTouch(i);
                        float diff = touch.position.x - _initialPositions[i].x;

                        bool condition = false;
                        if (_grabDirection == GrabDirection.Right) condition = diff > _minDistance;
                        else condition = diff < -_minDistance;

                        detected &= condition;
                    }

                    if (detected == true)
                    {
                        // Blocks further detection until the touch count leaves three.
                        _detected = true;

                        if (Finished != null) Finished();
                    }
                }
            }
        }
        else
        {
            _inProgress = false;
            _detected = false;
        }
    }
}
