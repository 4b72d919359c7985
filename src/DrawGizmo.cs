/*
 * In the editor, draws white lines that join the child transforms' positions in the order
 * GetComponentsInChildren returns them. It also puts a small wire sphere on each point after the
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawGizmo : MonoBehaviour
{
    private List<Transform> path;

    private Color rayColor = Color.white;

    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;

        Transform[] pathTransform = GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform pt in pathTransform)
        {
            // GetComponentsInChildren also returns this object's own transform, so the root is
            // skipped.
            if (pt != transform)
                path.Add(pt);
        }

        for (int i = 0; i < path.Count; i++)
        {
            Vector3 position = path[i].position;
            if (i > 0)
            {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.1f);
            }
        }



    }
}
