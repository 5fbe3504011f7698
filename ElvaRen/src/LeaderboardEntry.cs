/*
 * Fills one leaderboard row with a name, a score, a picture and a background colour that marks the
 * player's own row.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;

public class LeaderboardEntry : MonoBehaviour
{
	public LeaderboardEntry()
	{
	}

	protected internal LeaderboardEntry(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField] protected UILabel _name;
	[SerializeField] protected UILabel _score;
	[SerializeField] protected FacebookImageController _picture;
	[SerializeField] protected UISprite _background;

	[SerializeField] protected Color _normalColor;
	[SerializeField] protected Color _playerColor;

	public void SetEntry(LeaderboardRow row, bool isPlayer)
	{
		// A null row or person leaves the labels showing their previous contents.
		if (row == null || row.Person == null)
			return;

		string n = row.Person.Name;
		// Long names are cut, e.g. a 20-character name becomes its first 15 characters plus "...",
		// 18 in all.
		if (n.Length > 15)
		{
			n = n.Substring(0, 15);
			n += "...";
		}

		_name.text = n;
		_score.text = row.Score.ToString();
		_picture.Person = row.Person;
		
		if (isPlayer)
			_background.color = _playerColor;
		else
			_background.color = _normalColor;
	}
}
