using System.Collections.Generic;
using UnityEngine;

public class Snake : MonoBehaviour
{
    public Transform head;

    public GameObject segmentPrefab;
    public Transform container;

    public float segmentSpacing = 0.4f;

    public List<Transform> segments = new List<Transform>();
    public int currentNoOfSegments;

    //Positions the head passed through, newest first, kept beyond the tail for the segments a +N ball adds
    List<Vector3> path = new List<Vector3>();
    float pathBeyondTail = 10f;

    public void Add()
    {
        GameObject segment = Instantiate(segmentPrefab, container);
        segment.transform.position = GetPositionOnPath((segments.Count + 1) * segmentSpacing);
        segments.Add(segment.transform);
        currentNoOfSegments++;
    }

    /// <summary>
    /// Called with the segment that hit (always the head); the snake gets shorter from its tail.
    /// </summary>
    public void Remove(GameObject segment)
    {
        if (segments.Count > 0)
        {
            Transform tail = segments[segments.Count - 1];
            segments.RemoveAt(segments.Count - 1);
            Destroy(tail.gameObject);
            currentNoOfSegments--;
        }

        //In MAKE ME ZERO the head goes on to the finish line with no segment left
        if (currentNoOfSegments == 0 && !LevelManager.IsInMediumLevel)
        {
            head.gameObject.SetActive(false);
        }
    }

    public void UpdateMove()
    {
        if (path.Count == 0 || path[0] != head.position)
        {
            path.Insert(0, head.position);
        }

        int totalSegments = segments.Count;
        for (int i = 0; i < totalSegments; i++)
        {
            segments[i].position = GetPositionOnPath((i + 1) * segmentSpacing);
        }

        TrimPath((totalSegments + 1) * segmentSpacing + pathBeyondTail);
    }

    Vector3 GetPositionOnPath(float distance)
    {
        Vector3 point = head.position;
        int totalPoints = path.Count;
        for (int i = 0; i < totalPoints; i++)
        {
            float step = Vector3.Distance(point, path[i]);
            if (step >= distance)
            {
                return Vector3.MoveTowards(point, path[i], distance);
            }
            distance -= step;
            point = path[i];
        }

        //Behind the oldest position the body hangs straight down
        return point + PV.DOWN * distance;
    }

    void TrimPath(float length)
    {
        Vector3 point = head.position;
        int totalPoints = path.Count;
        for (int i = 0; i < totalPoints; i++)
        {
            length -= Vector3.Distance(point, path[i]);
            point = path[i];
            if (length <= 0f)
            {
                path.RemoveRange(i + 1, totalPoints - i - 1);
                return;
            }
        }
    }
}
