/*
 * Every frame, writes debug text for the current level section into the attached UILabel: its
 * name, its difficulty and the sprint's gameplay start duration plus total duration, or a
 * placeholder when no section is set.
 */
using ElvaRen.LevelSections;
using ElvaRen.Tentacles2Touch;
using System.Text;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelSectionInfo : MonoBehaviour
{
	public LabelSectionInfo()
	{
	}

	protected internal LabelSectionInfo(System.UIntPtr dummy) : base(dummy)
	{
	}

	private UILabel label;

	private string lastSection;

	private float lastDifficulty;

	private StringBuilder stringBuilder = new StringBuilder();

	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void LateUpdate()
	{
		if (LevelSection.CurrentSection == null)
		{
			this.label.text = "Current section not set";
			return;
		}
		string name = LevelSection.CurrentSection.name;
		this.lastSection = name;
		this.lastDifficulty = LevelSection.CurrentSection.difficulty;
		// Clearing the length reuses one builder each frame instead of allocating a new one.
		this.stringBuilder.Length = 0;
		this.stringBuilder.Append("Sec: ");
		this.stringBuilder.Append(this.lastSection);
		this.stringBuilder.Append("diff: ");
		this.stringBuilder.Append(this.lastDifficulty.ToString());
		this.stringBuilder.Append("/");
		// Example: a start duration of 3 and a total duration of 60 prints 63.
		this.stringBuilder.Append((GameFlow.currentSprint.GameplayStartDuration + GameFlow.currentSprint.totalDuration).ToString());
		this.label.text = this.stringBuilder.ToString();
	}
}
