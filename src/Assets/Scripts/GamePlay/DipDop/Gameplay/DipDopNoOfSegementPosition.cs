/*
 * Editor helper, run from the component's context menu, that places this RectTransform at a fixed
 * anchored position with a 100 by 100 size and unit scale. It looks up the component if none is
 * assigned.
 */
using UnityEngine;

public class DipDopNoOfSegementPosition : MonoBehaviour
{
    public RectTransform pointRectTransform;
    
    readonly static Vector3 pos = new Vector3(0 , -0.56f , 0f);
    readonly static Vector3 sizeDelta = new Vector2(100 , 100);
    readonly static Vector3 scale = new Vector3(1 , 1 , 1);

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
