using UnityEngine;

namespace UIInfo
{
	/// <summary>
	/// 情報一元管理
	/// </summary>
	public class InfoObject : MonoBehaviour
	{
		#region SerializeField

		/// <summary>
		/// 情報リスト
		/// </summary>
		[SerializeField]
		private BaseUIInfo[] infos;

		/// <summary>
		/// 閉じるボタン
		/// </summary>
		[SerializeField]
		private GameObject close;

		/// <summary>
		/// ロゴラベル
		/// </summary>
		[SerializeField]
		private UILabel logo_label;
		#endregion

		#region Property
	
		/// <summary>
		/// Gets or sets a value indicating whether this instance is close button active.
		/// </summary>
		/// <value><c>true</c> if this instance is close button active; otherwise, <c>false</c>.</value>
		public bool IsCloseButtonActive
		{
			get
			{
				return this.close.activeSelf;
			}
			set
			{
				this.close.SetActive(value);
			}
		}

		/// <summary>
		/// ロゴ
		/// </summary>
		/// <value>The logo label.</value>
		public string LogoLabel
		{
			get
			{
				return this.logo_label.text;
			}
			set
			{
				this.logo_label.text = value;
			}
		}
		
		/// <summary>
		/// Gets the infos.
		/// </summary>
		/// <value>The infos.</value>
		public BaseUIInfo[] Infos
		{
			get
			{
				return this.infos;
			}
		}
	
		#endregion

		#region Function Base

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			if (this.IsCloseButtonActive)
	        {
		        this.IsCloseButtonActive = false;
	        }

			for (int i = 0; i < infos.Length; i++)
			{
				this.infos[i].Init();

				if (this.infos[i].IsActive)
				{
					this.infos[i].IsActive = false;
				}
			}
		}

		#endregion
	}
}
