// Stand-in for Unity's UnityEngine.UI namespace: a Text holds its string; an Image's rect
// transform is its object's transform. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Transform rectTransform => transform;
    }
}
