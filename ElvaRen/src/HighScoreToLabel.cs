/*
 * Clears both high-score labels to empty text whenever OnPanelUpdate is called; it fills in no
 * scores itself.
 */
using UnityEngine;
public class HighScoreToLabel : MonoBehaviour
{
    public HighScoreToLabel()
    {
    }

    protected internal HighScoreToLabel(System.UIntPtr dummy) : base(dummy)
    {
    }

    private void OnPanelUpdate()
    {
        this.namesAndDates.text = string.Empty;
        this.scores.text = string.Empty;
    }
    public UILabel namesAndDates;
    public UILabel scores;
}
