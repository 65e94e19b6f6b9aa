/*
 * Shows a monster's elemental icon and its level as up to three digit sprites loaded by path.
 */
using UnityEngine;

public class MonsterStatus : MonoBehaviour {
	[SerializeField]
	private SpriteRenderer _elementalIcon;

	[SerializeField]
	private SpriteRenderer[] spriteNumbers= null;

	public void Set(int elemental, int level) {
		gameObject.SetActive(true);

		if(_elementalIcon != null) {
			_elementalIcon.gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			_elementalIcon.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ELEMENTAL), elemental));
		}

		int[] iDigits = new int[spriteNumbers.Length];
		bool[] bVisible = new bool[spriteNumbers.Length];
		for(int i = 0; i < spriteNumbers.Length; i++) {
			iDigits[i] = 0;
			bVisible[i] = false;
		}

		// Digits fill ones first, so level 47 shows 7 in slot 0 and 4 in slot 1 and hides slot 2,
		// and level 0 hides every slot. A level of 100 or more needs at least three slots, and a
		// level of 1000 shows only its last three digits.
		if(level != 0) {
			iDigits[0] = level % 10;
			bVisible[0] = true;
			if(level >= 10) {
				iDigits[1] = (level % 100) / 10;
				bVisible[1] = true;
				if(level >= 100) {
					iDigits[2] = (level % 1000) / 100;
					bVisible[2] = true;
				}
			}
		}

		for(int i = 0; i < spriteNumbers.Length; i++) {
			setNumberSprite(spriteNumbers[i], iDigits[i], bVisible[i]);
		}
	}

	private void setNumberSprite(SpriteRenderer sprite, int value, bool visible) {
		if(null == sprite) return;

		sprite.gameObject.SetActive(visible);
		if(visible == false) return;

		sprite.gameObject.transform.localScale = Vector3.one;
		sprite.sprite = getNumSprite(value);
	}

	private Sprite getNumSprite(int value) {
		// The {0:00} format pads to two digits, so the value 7 loads InGame_TargetLevel_07.
		string img = string.Format("InGame_TargetLevel_{0:00}", value);
		return Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT, img));
	}
}
