/// <summary>
/// AwakeScene 의 확인 창 (ConfirmPopUp / YesNoPopUp) 종류 : 팝업 아이디로 쓴다
/// </summary>
public static class ModalWindow
{
	public static class MODAL_TYPE
	{
		public const int NKM_CONFIRM = 0;
	}
}
