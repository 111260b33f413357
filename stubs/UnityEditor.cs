// Stand-in for Unity's UnityEditor namespace: an inspector is run by the host, which sets its
// target and calls OnInspectorGUI; the default inspector draws nothing.
using System;

namespace UnityEditor
{
    public class Editor
    {
        public UnityEngine.Object target;

        public bool DrawDefaultInspector() => false;

        public virtual void OnInspectorGUI() { }
    }

    public class CustomEditor : Attribute
    {
        public CustomEditor(Type inspectedType) { }
    }

    public class CanEditMultipleObjects : Attribute { }
}
