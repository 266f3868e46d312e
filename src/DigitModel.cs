using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Digit model.
/// </summary>
public class DigitModel : MonoBehaviour
{
	/// <summary>
	/// The digit slots, left to right.
	/// </summary>
	public List<Image> digits;

	/// <summary>
	/// The sprites of 0 to 9.
	/// </summary>
	public List<Sprite> numbers;

	/// <summary>
	/// Sets the value: the last digit goes in the right-most slot, the tens in the next, and so on.
	/// </summary>
	public void setValue(int value) {
		for (int i = digits.Count - 1; i >= 0; i--) {
			digits [i].sprite = numbers [value % 10];
			value /= 10;
		}
	}
}
