/*
 * Plays a touch effect whenever the attached button is clicked. Awake subscribes OnClick to the
 * button. OnClick picks the effect name and spawns it through EffectManager at the button's offset
 * from its root, in an effect layer chosen by the root's name.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonTouchEffect : MonoBehaviour {
	public GameObject objButtonEffect;
	
	private string strDefaultEffect = "prefab_eff_ui_buttontouch";
	private int nDefaultSoundEffectID = 1;

	private void Awake() {
		Button btn = GetComponent<Button>();
		
		if(btn != null) {
			btn.onClick.AddListener(OnClick);
		}		
	}

	/// <summary>
	/// Buttons whose root is neither of the two named layers get no effect.
	/// </summary>
	public void OnClick() {
		string strEffectName = strDefaultEffect;
		if(objButtonEffect != null) {
			strEffectName = objButtonEffect.name;
		}		

		Vector3 vecLocalPosition = transform.position - transform.root.position;

		if (transform.root.name.CompareTo("UI Layer") == 0) {
			SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(strEffectName, "UI Effect", vecLocalPosition, null);
		} else if (transform.root.name.CompareTo("PopUp Layer") == 0) {
			SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(strEffectName, "Popup Effect", vecLocalPosition, null);
		}		
	}


}
