/*
 * Manages a character plate made of an icon sprite with a name label child, serialized through the
 * nested IconPlate. Init must run first, because it caches the UISprite and UILabel components the
 * other methods use. PlateChange hides the plate for an empty name or the Name type. Otherwise it
 * shows the icon for that name. PlateColor greys the plate only while it is shown.
 */
using UnityEngine;
using System;

// シーンのスクリブトにつけて
public class TextPlate : MonoBehaviour {
		public enum PointType{
				None,
				Left,
				Right
		}
		public enum PlateType{
				Name,
				Icon,
		}

		/// IconPlate
		///  └NamePlate
		[Serializable]
		public class NamePlate{
				[SerializeField] protected GameObject obj;
				protected UISprite name_plate;
				protected UILabel name_label;

				public virtual void  Init(){
						name_plate = obj.GetComponent<UISprite>();
						// The label must be the object's first child.
						name_label = obj.transform.GetChild(0).GetComponent<UILabel>();
						if (IsActive) {
								IsActive = false;
						}
				}
				public bool IsActive{ get {return obj.activeSelf;} set{obj.SetActive (value);}}

				public virtual  void PlateColor(bool dark){
				}
				public string NameLabel{ get {return name_label.text;} set{name_label.text = value;}}
		}
		[Serializable]
		public class IconPlate : NamePlate{
				private UISprite icon_plate;

				public override void Init(){
						base.Init();
						icon_plate = obj.GetComponent<UISprite>();
						name_label = name_plate.cachedTransform.GetChild(0).GetComponent<UILabel> ();
						if (IsActive) {
								IsActive = false;
						}
				}

				public string SpriteName{ get { return icon_plate.spriteName; } set { icon_plate.spriteName = value; }}

				public override void  PlateColor(bool dark){
						 // Dark greys both the sprite and the label; otherwise both turn white.
						 NGUIExtention.SetColor (icon_plate, dark? Color.gray: Color.white);
						 NGUIExtention.SetColor (name_label, dark? Color.gray: Color.white);
				}
		}

		[SerializeField] IconPlate iconplate;

		public void Init(){
				iconplate.Init ();

		}

		void Start(){		
		}

	public void PlateActive(bool active){
			if (iconplate.IsActive != active) {
				iconplate.IsActive = active;
			}
		}

		// darkだったら　灰色にする
		public void PlateColor(bool dark){

			if (iconplate.IsActive)
					iconplate.PlateColor (dark);
		}

	// メソッドで呼び出したら反応した方をアクティブにする
	public void PlateChange(PlateType tyep, string _name){
			if (string.IsNullOrEmpty (_name)) {
					iconplate.IsActive = false;
					return;
			}
			// Only PlateType.Icon shows the plate; PlateType.Name leaves it hidden.
			bool active = tyep == PlateType.Name;
			iconplate.IsActive = !active;

			if (iconplate.IsActive) {
				iconplate.PlateColor (false);
				iconplate.NameLabel = _name;
				// The sprite name is built by wrapping _name in fixed text before and after it.
				iconplate.SpriteName = PublicMethod.StringBuild ("顔(", _name, ")");
			}


		}
}
