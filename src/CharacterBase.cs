/*
 * Shows a character's face sprite and name plate for one script line. PlateChange hides everything
 * for an empty or 無 name, sets the face only when the plate type is not Name, then fills the name
 * plate unless the name is marked 無(. Init should run first so the object starts hidden and the
 * plate reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using static TextData.Data;
using static TextPlate;
using static TextData.Data.Content;

public class CharacterBase : MonoBehaviour {
    [SerializeField]
    private UISprite character;
    [SerializeField]
    private UISprite option;
    [SerializeField]
    private NamePlate nameplate;

    private GameObject cache_gameobj;
    private Dictionary<string, Sprite> facelist = new Dictionary<string, Sprite>();

    /// <summary>
    /// IsActive shows or hides this whole GameObject, not just the portrait sprite.
    /// </summary>
    public bool IsActive { get { return this.CacheGameObj.activeSelf; } set { this.CacheGameObj.SetActive(value); } }
    public GameObject CacheGameObj { get { if (this.cache_gameobj == null) this.cache_gameobj = this.gameObject; return this.cache_gameobj; } }
    public NamePlate Nameplate { get { return this.nameplate; } }

    /// <summary>
    /// オプションが動作中か
    /// </summary>
    public bool IsOption { get { return this.option.cachedGameObject.activeSelf; } set { this.option.SetActive(value); } }

    public void Init()
    {
        this.IsActive = false;
        this.nameplate.Init();
    }

    /// <summary>
    /// 立ち絵の色を変更
    /// </summary>
    /// <param name="dark"></param>
    public void CharacterColor(bool dark)
    {
    }

    /// <summary>
    /// 名前プレートを表示非表示
    /// </summary>
    /// <param name="active"></param>
    public void PlateActive(bool active)
    {
        if (this.IsActive != active)
            this.IsActive = active;
    }

    /// <summary>
    /// ネームプレートの画像を変更
    /// </summary>
    /// <param name="dark"></param>
    public void PlateColor(bool dark)
    {
    }

    public void PlateChange(Line linedeta)
    {
        var plate = linedeta.platename;
        var face = linedeta.face;
        var pointtype = linedeta.pointtype;
        var platetype = linedeta.platetype;

        if (string.IsNullOrEmpty(plate) || plate == "無")
        {
            this.IsActive = false;
            this.nameplate.Init();
            return;
        }

        // A Name plate type hides the face sprite and skips it, leaving the name plate to show; any
        // other type shows the face and sets it.
        var btype = platetype == PlateType.Name;
        this.IsActive = true;
        this.character.SetActive(!btype);

        if (!btype)
        {
            this.PlateColor(false);

            string name = plate;
            // The ？？？( or 無( wrapper is stripped so the face still uses the real name, for example
            // ？？？(A) gives the sprite 顔(A).
            if (name.Contains("？？？("))
                name = MyExtention.MultipleReplace(name, string.Empty, new[] { "？？？(", ")" });
            else if (name.Contains("無("))
                name = MyExtention.MultipleReplace(name, string.Empty, new[] { "無(", ")" });

            this.character.spriteName = PublicMethod.StringBuild("顔(", name, ")");
            this.character.MakePixelPerfect();
        }

        // A 無( name shows a face but no name plate, while a ？？？( name shows the face with only ？？？
        // on the plate.
        if (plate.Contains("無("))
            return;

        if (plate.Contains("？？？("))
            plate = "？？？";

        this.nameplate.IsActive = true;
        this.nameplate.NameLabel = plate;
        this.nameplate.PlateColor(false);
    }
}
