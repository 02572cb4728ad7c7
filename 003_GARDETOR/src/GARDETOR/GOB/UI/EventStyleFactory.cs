using GARDETOR.GOB.UI.StylizedWidgets;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    /// <summary>
    /// The colour style of an event's decorations: colour i is the decorations' color(i+1), given as
    /// RRGGBB; a colour not given is white.
    /// </summary>
    public static class EventStyleFactory
    {
        public static IStyleDataSource CreateStyleDataSource(EventDecorations decorations)
        {
            return new EventStyle(new[] { decorations.color1, decorations.color2, decorations.color3, decorations.color4, decorations.color5, decorations.color6 });
        }

        private class EventStyle : IStyleDataSource, IColorStyle
        {
            private readonly string[] _colors;

            public EventStyle(string[] colors)
            {
                _colors = colors;
            }

            public IColorStyle ColorStyle
            {
                get { return this; }
            }

            public Color GetColor(int index)
            {
                return index >= 0 && index < _colors.Length && !string.IsNullOrEmpty(_colors[index]) ? NGUIText.ParseColor(_colors[index]) : Color.white;
            }
        }
    }
}
