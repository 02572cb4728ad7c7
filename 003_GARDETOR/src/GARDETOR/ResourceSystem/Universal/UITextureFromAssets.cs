using evbenia;

namespace GARDETOR.ResourceSystem.Universal
{
    /// <summary>
    /// A texture widget that shows the picture asset named by TextureAssetName; an empty name blanks it.
    /// </summary>
    public class UITextureFromAssets : UITexture
    {
        private string _textureAssetName;

        public string TextureAssetName
        {
            get { return _textureAssetName; }
            set
            {
                if (_textureAssetName == value)
                {
                    return;
                }
                _textureAssetName = value;
                if (string.IsNullOrEmpty(value))
                {
                    ImageLoader.Cleanup(this);
                }
                else
                {
                    ImageLoader.SetImage(this, value);
                }
            }
        }
    }
}
