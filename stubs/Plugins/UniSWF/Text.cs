// Stand-in for the UniSWF Flash UI plug-in (text fields): the plug-in can't be had here; text, format and box size are kept, no glyph is drawn.
using pumpkin.display;
using UnityEngine;

namespace pumpkin.text
{
    public enum TextFieldType
    {
        DYNAMIC,
        INPUT,
    }

    public class TextFormat
    {
        public string font;
        public float size = 12f;
        public Color color = Color.black;
        public bool bold;
        public float leading;
        public float letterSpacing;
        public bool fitSize;
        public string fontClassName;

        public TextFormat clone()
        {
            return (TextFormat)MemberwiseClone();
        }
    }

    public class TextField : DisplayObjectContainer
    {
        private string _text = string.Empty;
        private TextFormat _textFormat = new TextFormat();
        private float boxWidth;
        private float boxHeight;

        public TextFieldType type = TextFieldType.DYNAMIC;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public TextFormat textFormat
        {
            get { return _textFormat; }
            set { _textFormat = value ?? new TextFormat(); }
        }

        // The text box: its size is kept as set, not taken from the content.
        public override float width
        {
            get { return boxWidth * System.Math.Abs(scaleX); }
            set { boxWidth = scaleX != 0f ? value / System.Math.Abs(scaleX) : value; }
        }

        public override float height
        {
            get { return boxHeight * System.Math.Abs(scaleY); }
            set { boxHeight = scaleY != 0f ? value / System.Math.Abs(scaleY) : value; }
        }

        internal override Rect? ownBounds()
        {
            return boxWidth > 0f || boxHeight > 0f ? new Rect(0f, 0f, boxWidth, boxHeight) : (Rect?)null;
        }
    }

    public class UnityTTFBitmapTextField : TextField
    {
    }
}

namespace pumpkin.swf
{
    public class BitmapTextField : pumpkin.text.TextField
    {
        // The width of the field as it was laid out (unscaled box width).
        public float srcWidth { get { return scaleX != 0f ? width / System.Math.Abs(scaleX) : 0f; } }
    }
}
