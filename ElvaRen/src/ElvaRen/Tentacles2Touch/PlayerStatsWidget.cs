/*
 * A write-only display row whose StatName and StatValue setters push their strings straight into
 * two labels, with no copy kept to read back.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PlayerStatsWidget : MonoBehaviour
	{
		protected internal PlayerStatsWidget(System.UIntPtr dummy) : base(dummy) { }
		[SerializeField] protected UILabel labelName;
		[SerializeField] protected UILabel labelStat;

		
		public string StatName
		{
			set
			{
				labelName.text = value;
			}
		}

		public string StatValue
		{
			set
			{
				labelStat.text = value;
			}
		}
	}
}
