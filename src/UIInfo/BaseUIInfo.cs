using UnityEngine;

namespace UIInfo
{
	/// <summary>
	/// UIの情報
	/// </summary>
	public class BaseUIInfo : MonoBehaviour
	{
		#region SerializeField

		/// <summary>
		/// オブジェクト名
		/// </summary>
		[SerializeField]
		protected GameObject obj;
	
		/// <summary>
		/// ロゴラベル
		/// UpScreenVarietyでしか使用しない。
		/// </summary>
		[SerializeField]
		private UILabel logo_label;
		
		#endregion

		#region Variable

		/// <summary>
		/// Logoplay
		/// UpScreenVarietyでしか使用しない。
		/// </summary>
		private bool _logoplay;
		
		private GameObject logoframe;
		#endregion
		
		#region Property
		
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return this.obj.name;
			}
			set
			{
				this.obj.name = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
		public bool IsActive
		{
			get
			{
				return obj.activeSelf;
			}
			set
			{
				obj.SetActive(value);
			}
		}
		
		/// <summary>
		/// Gets the logo label.
		/// UpScreenVarietyでしか使用しない。
		/// </summary>
		/// <value>The logo label.</value>
		public string LogoLabel
		{
			get
			{
				return logo_label == null ? string.Empty : logo_label.text;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="BaseUIInfo"/> logo animation.
		/// UpScreenVarietyでしか使用しない。
		/// </summary>
		/// <value><c>true</c> if logo animation; otherwise, <c>false</c>.</value>
		public bool LogoAnimation
		{
			get
			{
				return _logoplay;
			}
			set
			{
				this._logoplay = value;
				
				if (logoframe == null)
				{
					logoframe = logo_label.transform.parent.gameObject;
				}
				
				if (!logoframe.GetComponent<Animation>().isPlaying && this._logoplay)
		        {
			        logoframe.SetActive(true);
		        }
		        else if (!this._logoplay)
		        {
					logoframe.GetComponent<Animation>().Stop();
			        logoframe.SetActive(false);
		        }  
			}
		}
	
		#endregion

		#region Function Base
	
		/// <summary>
		/// Init this instance.
		/// </summary>
		public virtual void Init()
		{
		}
	
		/// <summary>
		/// Raises the menu event.
		/// </summary>
		public virtual bool OnMenu()
		{
		    if (!this.IsActive)
		    {
			    this.IsActive = true;
		    }
			else
			{
				this.OnMenuClose();
			}
			
		    return this.IsActive;
		}
	
		/// <summary>
		/// Raises the menu close event.
		/// </summary>
		public virtual void OnMenuClose()
		{
		    if (this.IsActive)
		    {
			    this.IsActive = false;
		    }
		}

		#endregion
	}
}
