/*
 * Anything that exposes a readable and writable text string.
 */
using UnityEngine;

public interface ITextHolder
{
    string text { get; set; }
}
