/*
 * Starts a tutorial step by number; onComplete receives an int and a string.
 */
using System;

public interface ITutorialStep
{
    void Start(int stepNumber, Action<int, string> onComplete);
}
