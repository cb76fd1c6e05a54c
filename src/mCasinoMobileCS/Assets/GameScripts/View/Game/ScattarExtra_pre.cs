/*
 * Sets a sprite name and a label text together, with no other behavior.
 */
using UnityEngine;

public class ScattarExtra_pre : MonoBehaviour {

	public UILabel ExtraLab;
	public UISprite ExtraSprite;

	public void InitScatarExtra(string SpriteName,string LabName) {
		ExtraSprite.spriteName = SpriteName;
		ExtraLab.text = LabName;
	}

}
