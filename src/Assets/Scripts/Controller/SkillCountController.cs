/*
 * Shows a skill count as one or two digit sprites, and Awake finds the count0 and count1 children
 * when the fields are unset.
 */
using UnityEngine;

public class SkillCountController : MonoBehaviour {
	[SerializeField]
	private SpriteRenderer _tensDigit;
	[SerializeField]
	private SpriteRenderer _digit;

	private bool _isShown = false;
    public bool IsShown
    {
        get { return _isShown; }
    }

    public void ClearNum()
    {
        _tensDigit.gameObject.SetActive(false);
        _digit.gameObject.SetActive(false);

        _isShown = false;
    }

    public void SetNum(int num)
    {
		if(_tensDigit == null || _digit == null) {
			return;
		}
        // A negative count shows a single 0 and marks the counter as not shown.
        if (num < 0) {
            _tensDigit.gameObject.SetActive(false);
            _digit.gameObject.SetActive(true);
            _digit.sprite = GetNum(0);

            _isShown = false;
            return;
        }

        // A count of 100 or more is capped at 99, and _isShown keeps its previous value.
        if(num >= 100) {
            _tensDigit.gameObject.SetActive(true);
            _tensDigit.sprite = GetNum(9);
            _digit.gameObject.SetActive(true);
            _digit.sprite = GetNum(9);
            return;
        }
        _isShown = true;
        // For example, 42 shows 4 in the tens slot and 2 in the units slot, while 7 hides the tens
        // slot.
        if (num < 10)
        {
            _tensDigit.gameObject.SetActive(false);
        }
        else {
            _tensDigit.gameObject.SetActive(true);
            _tensDigit.sprite = GetNum(num / 10);
        }
        _digit.gameObject.SetActive(true);
        _digit.sprite = GetNum(num %10);
    }

    private Sprite GetNum(int num)
    {
        // Each digit from 0 to 9 has its own image file, named by the digit.
        return Util.LoadTextureToSprite(string.Format("Image/Ui/ImageFont/{0}.png", num));
    }

	private void Awake() {
		if(_tensDigit == null) {
			Transform child = transform.Find("count0");
			if(child != null) {
				_tensDigit = child.GetComponent<SpriteRenderer>();
			}
		}
		if(_digit == null) {
			Transform child = transform.Find("count1");
			if(child != null) {
				_digit = child.GetComponent<SpriteRenderer>();
			}
		}
	}

}
