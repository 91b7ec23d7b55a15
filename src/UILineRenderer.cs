using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chain-lightning line. It holds the points; drawing them is the renderer's.
/// </summary>
public class UILineRenderer : MonoBehaviour
{
    public List<Vector3> Points = new List<Vector3>();

    public void AddPosition(Vector3 position)
    {
        Points.Add(position);
    }

    /// <summary>
    /// Keeps the first count points and drops the rest.
    /// </summary>
    public void Clear(int count)
    {
        if (Points.Count > count)
        {
            Points.RemoveRange(count, Points.Count - count);
        }
    }
}
