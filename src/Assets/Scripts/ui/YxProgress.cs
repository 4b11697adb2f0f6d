using UnityEngine;

// A bar (an item's quality or life): the foreground is scaled along x to the share given.
public class YxProgress : MonoBehaviour
{
    public Transform foreground;
    private float fullWidth = -1f;

    public void UpdProgress(float per)
    {
        if (foreground == null) return;
        if (fullWidth < 0f) fullWidth = foreground.localScale.x;
        Vector3 scale = foreground.localScale;
        scale.x = fullWidth * Mathf.Clamp01(per);
        foreground.localScale = scale;
    }
}
