using UnityEditor;
using UnityEngine;

// PowerUpUIEditor controls what the unity editor does when the PowerUpUI component is inspected.
[CustomEditor(typeof(PowerUpUI))] [CanEditMultipleObjects] public class PowerUpUIEditor : Editor
{
  public override void OnInspectorGUI()
  {
    // Draw inspector as normal.
    DrawDefaultInspector();
    // Set power-up UI to script's target.
    PowerUpUI myTarget = (PowerUpUI)target;
    // GUILayout.Button returns true only on the frame it is clicked, so the fill runs once per
    // press.
    if (!GUILayout.Button("Trigger AV spawn"))
      return;
    // Passing equal values fills the display to full.
    myTarget.UpdatePercentage(100f, 100f);
  }
}
