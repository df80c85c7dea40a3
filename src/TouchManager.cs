/*
 * Reads the finger (mouse button 0) each frame, turns it into a CustomInput and hands it to the detectors
 * on its object (TouchDetector, DragDetector). They call back OnTouchStart, OnTouchEnd and OnDrag; at the
 * release FlickComplete is raised with the direction from the press to the release (the larger axis wins,
 * screen y grows upward). A release at the press point is not a flick.
 * Instance creates the object (with both detectors) on first use if the scene has none.
 */
using System;
using System.Linq;
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    private static TouchManager instance;

    public static TouchManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("TouchManager");
                obj.AddComponent<TouchDetector>();
                obj.AddComponent<DragDetector>();
                instance = obj.AddComponent<TouchManager>();
            }
            return instance;
        }
    }

    public event EventHandler<FlickEventArgs> FlickComplete;

    private IGestureDetector[] detectors = new IGestureDetector[0];

    private bool istouch;
    private Vector3 startposition;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        detectors = GetComponents<MonoBehaviour>().OfType<IGestureDetector>().ToArray();
    }

    void Update()
    {
        bool isdown = Input.GetMouseButtonDown(0);
        bool isup = Input.GetMouseButtonUp(0);
        bool isdrag = Input.GetMouseButton(0) && !isdown;

        if (!isdown && !isup && !isdrag)
        {
            return;
        }

        CustomInput input = new CustomInput(isdown, isup, isdrag, Input.mousePosition);
        for (int i = 0; i < detectors.Length; i++)
        {
            detectors[i].Enqueue(input);
        }
    }

    public void OnTouchStart(CustomInput input)
    {
        istouch = true;
        startposition = input.Position;
    }

    public void OnDrag(CustomInput input)
    {
        // Moving the finger does nothing by itself; the flick is judged at the release.
    }

    public void OnTouchEnd(CustomInput input)
    {
        if (!istouch)
        {
            return;
        }
        istouch = false;

        float dx = input.Position.x - startposition.x;
        float dy = input.Position.y - startposition.y;
        if (dx == 0f && dy == 0f)
        {
            return;
        }

        FlickEventArgs.Direction4 direction;
        if (Math.Abs(dx) > Math.Abs(dy))
        {
            direction = dx > 0f ? FlickEventArgs.Direction4.Right : FlickEventArgs.Direction4.Left;
        }
        else
        {
            direction = dy > 0f ? FlickEventArgs.Direction4.Up : FlickEventArgs.Direction4.Down;
        }

        if (FlickComplete != null)
        {
            FlickComplete(this, new FlickEventArgs(direction));
        }
    }
}
