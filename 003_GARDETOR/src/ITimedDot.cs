/*
 * Receives timeCreate and ttl values as doubles so the dot can update itself.
 */
using UnityEngine;

public interface ITimedDot
{
    void UpdateTime(double timeCreate, double ttl);
}
