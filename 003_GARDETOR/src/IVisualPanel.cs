/*
 * Panel that opens with typed parameters, closes, and raises ParameterChanged with new parameters.
 */
using System;

public interface IVisualPanel<T>
{
    event Action<T> ParameterChanged;
    void OnOpen(T parameters);
    void OnClose();
}
