/*
 * Editor helper, run from the component's context menu, that snaps this RectTransform to a fixed
 * anchored position, a 26 by 6.3 size and a uniform 0.023 scale. It finds the component if none is
 * assigned.
 */
using UnityEngine;

public class DipDopPointPosition : MonoBehaviour
{
    public RectTransform pointRectTransform;
    
    readonly static Vector3 pos = new Vector3(0 , 0.13f , 0f);
    readonly static Vector3 sizeDelta = new Vector2(26 , 6.3f);
    readonly static Vector3 scale = new Vector3(0.023f  , 0.023f , 0.023f);

    [ContextMenu("SetPosition")]
    void SetPosition()
    {
        if(pointRectTransform == null)
            pointRectTransform = GetComponent<RectTransform>();
        pointRectTransform.anchoredPosition3D = pos;
        pointRectTransform.sizeDelta = sizeDelta;
        pointRectTransform.localScale = scale;
    }
}
