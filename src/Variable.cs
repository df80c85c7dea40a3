/*
 * Looks up named stage objects and caches one component from each, so other scripts reach doors,
 * the lever, the lamp, the water and windows through these properties instead of searching the
 * stage. A lookup that finds nothing leaves its property null, so callers must check before use.
 * Init runs from Awake but is public and can run again; a repeat overwrites only the properties
 * whose object is found.
 */
using UnityEngine;

public class Variable : MonoBehaviour {
    public Shatter GetShatter { get; private set; }

    public Animator GetLamp { get; private set; }

    public WallDoor GetWallDoor { get; private set; }

    public Water GetWater { get; private set; }

    public HallwayWindow GetHallwayWindow { get; private set; }

    public MachineDoor GetMachineDoor { get; private set; }

    public TweenPositionController GetTweenPosCon { get; private set; }

    public EntranceTenkey GetEntranceTenkey { get; private set; }
    public TweenRotation GetLever { get; private set; }

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        GameObject wallDoor = StageGroup.GetStageObject("壁扉");
        if (wallDoor != null) GetWallDoor = wallDoor.GetComponent<WallDoor>();

        GameObject lever = StageGroup.GetStageObject("レバー");
        if (lever != null) GetLever = lever.GetComponent<TweenRotation>();

        GameObject shutter = StageGroup.GetStageObject("シャッター");
        // The shutter is initialised as soon as it is found, so it is prepared when this lookup
        // runs rather than left to the caller.
        if (shutter != null) { GetShatter = shutter.GetComponent<Shatter>(); GetShatter.Init(); }

        GameObject lamp = StageGroup.GetStageObject("ランプ");
        if (lamp != null) GetLamp = lamp.GetComponent<Animator>();

        GameObject water = StageGroup.GetStageObject("水道");
        if (water != null) GetWater = water.GetComponent<Water>();

        GameObject hallwayWindow = StageGroup.GetStageObject("通常廊下_窓左");
        if (hallwayWindow != null) GetHallwayWindow = hallwayWindow.GetComponent<HallwayWindow>();

        GameObject machine = StageGroup.GetStageObject("機械");
        if (machine != null) GetMachineDoor = machine.GetComponent<MachineDoor>();

        GameObject entranceTenkey = StageGroup.GetStageObject("玄関_テンキー");
        if (entranceTenkey != null) GetEntranceTenkey = entranceTenkey.GetComponent<EntranceTenkey>();

        // Searches this object and then its children, and takes the first TweenPositionController
        // found, or null if there is none.
        GetTweenPosCon = gameObject.GetComponentInChildren<TweenPositionController>();
    }
}
