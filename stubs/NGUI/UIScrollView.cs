// Stands in for NGUI's UIScrollView: a scrolled area whose content can be put back at its start,
// with its vertical scroll bar back at the top.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar verticalScrollBar;

    private Vector3 mStartPos;

    private void Awake()
    {
        mStartPos = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = mStartPos;
        if (verticalScrollBar != null) verticalScrollBar.value = 0f;
    }
}
