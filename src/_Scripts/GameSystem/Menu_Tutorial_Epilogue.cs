using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 튜토리얼 에필로그 화면 : 배경/캐릭터 컷과 대사창 (TutorialManager 가 연출)
/// </summary>
public class Menu_Tutorial_Epilogue : MonoBehaviour
{
	public ImageFade BG_Far;
	public ImageFade BG_Near;
	public ImageFade Vexos_Near;
	public ImageFade Fade;
	public ImageFade LastCut_HappyBomb;

	public Image HappyBomb;
	public Image CoolPurine_Stand;
	public Image CoolPurine_Warnnning;
	public Image PureLamia;

	public Text NameText;
	public Text DescriptionText;

	/// <summary>대사 : 캐릭터 번호는 TutorialView 의 캐릭터 목록 (1 부터)</summary>
	public void SetText(string iText, int iCharacterId)
	{
		NameText.text = TutorialManager.Instance.InstanceView.GetChacterName(iCharacterId);
		DescriptionText.text = iText;
	}
}
