/*
 * Picture URL paired with a flag telling whether the picture is a silhouette.
 */
namespace Facebook{

    public struct FbUserPictureData
    {
        public string url;
        public bool is_silhouette;
    }

}
