/*
 * Shows a one- or two-digit number using digit sprites indexed by value.
 */
using UnityEngine;

public class ComboPlusDamageEffectController : MonoBehaviour
{
	public SpriteRenderer onecipherSprite;
	public SpriteRenderer twocipherSprite;
	
	public Sprite[] numsprites;


	 void OnEnable ()
	{
	}

	public void SetComboPlusDamage(int num)
	{
		twocipherSprite.gameObject.SetActive(false);
		// The tens sprite is hidden first, so zero or values over 99 show nothing there and leave
		// the ones sprite unchanged.
		if(num == 0 || num >99)
			return;
		// For 37, cipher is 7 and tencipher is 3, so both sprites show; for 7, tencipher is 0 and
		// the tens sprite stays hidden.
		int cipher = num%10;
		int tencipher = num/10;

		onecipherSprite.sprite = numsprites[cipher];

		if(tencipher >0){
			twocipherSprite.gameObject.SetActive(true);
			twocipherSprite.sprite = numsprites[tencipher];
		}
	}
}
