/*
 * Displays a combo counter. SetComboNum writes the number through an image string, and the other
 * two methods restart the count and death animations from their first frame on layer 0.
 */
using UnityEngine;

public class ComboEffectController : EffectController
{
	[SerializeField] private Animator _animator;
	[SerializeField] private SpriteRenderer _tensDigit;
	[SerializeField] private SpriteRenderer _digit;
	[SerializeField] private Sprite[] _numbers;
	[SerializeField] private ST_ImageString mImageString;

	public void SetComboNum(int num)
	{	
		mImageString.SetString(string.Format("{0:0}",num));
	}

	public void PlayAddComboAnimation()
	{
		_animator.Play("ani_combo_count",0,0.0f);
	}
	
	public void Clear()
	{
		_animator.Play("ani_combo_death",0,0.0f);
	}
}
