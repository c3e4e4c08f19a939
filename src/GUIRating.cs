/*
 * Every frame shows the saved rating, its level name and the next threshold up in the child label
 * found by Init, which must run first.
 */
using UnityEngine;

public class GUIRating : MonoBehaviour {

	private UILabel label;

	public void Init()
	{
		label = GetComponentInChildren<UILabel>();
	}

	public void Update()
	{
		int rating = ShootoutPersistence.Instance.Rating;
		int lower = 0;
		int upper = 0;
		RatingLevels.GetRatingThresholds(rating, ref lower, ref upper);

		label.text = string.Format(TextLoader.GetText("RATING"), rating, TextLoader.GetText("LEVEL_" + RatingLevels.GetRatingLevel(rating)), upper);
	}
}
