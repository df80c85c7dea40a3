/*
 * Holds a count, a type and the child transforms of target sorted by name. Init must run before
 * Points is read, and Reset zeroes count and type but keeps the points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MedicineBag : MonoBehaviour
{
    [SerializeField]
    Transform target;

    public int Count { get; set; }
    public int Type { get; set; }

    List<Transform> points;
    public List<Transform> Points { get { return this.points; } }

    public void Init()
    {
        this.points = target.Cast<Transform>().OrderBy(t => t.name).ToList();
    }

    public void Reset()
    {
        this.Count = 0;
        this.Type = 0;
    }
}
