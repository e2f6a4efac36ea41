using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Slides between panels. Switch picks a target and parks every panel at x −320, then Update moves
/// the current panel out and the target panel in over 1/Speed seconds.
/// </summary>
public class CanvasSwitcher : MonoBehaviour {

    public List<RectTransform> Panels;
    public int Current;

    public float Speed;
    float Count;
    bool Switching;
    int Target;

    public void Switch(int Target) {
        if (Switching || Current == Target)
            return;

        Switching = true;
        this.Target = Target;

        for (int i = 0; i < Panels.Count; i++) {
            Panels[i].localPosition = new Vector3(-320, 0);
        }

    }

    private void Update() {
       
        if (!Switching)
            return;

        Count += Time.deltaTime;
        float t = Count * Speed;

        // With Speed 2 the slide takes 0.5 s. On the last frame t is clamped to 1, so the panel
        // left ends at x -320 and the target panel at x 0, and then Current becomes Target.
        if(t > 1) {
            Switching = false;
            Count = 0;
            t = 1;
        }

        Panels[Current].localPosition = new Vector3(-320 * t,0);
        Panels[Target].localPosition = new Vector3(-320 * (1- t), 0);
        if (!Switching)
            Current = Target;
    }
}
