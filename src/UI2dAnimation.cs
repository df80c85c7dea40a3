/*
 * Copies the sprite field into the UI2DSprite every frame, in edit mode too, so animating that
 * field changes the displayed image; a null field leaves the image unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UI2DSprite))]
[ExecuteInEditMode]
public class UI2dAnimation : MonoBehaviour {

    [HideInInspector]
    public Sprite sprite;
    UI2DSprite ui2dsprite;

    void Awake()
    {
        ui2dsprite = gameObject.GetComponent<UI2DSprite>();
    }
    void Update()
    {
        if (sprite != null)
        {
            ui2dsprite.sprite2D = sprite;
        }
    }
}
