/// <summary>
/// AwakeScene 예외 창 (Dlg_Awake_Popup.Open) 의 번호
/// </summary>
public static class ExceptionDefines
{
	public const int GOOGLE_ACCOUNT_INSPECT_FAIL = (int)Dlg_Awake_Popup.AWAKE_EXCEPTION_KIND.GOOGLE_ACCOUNT_CHECK;
	public const int GOOGLE_ACCOUNT_INACCESSIBLE = (int)Dlg_Awake_Popup.AWAKE_EXCEPTION_KIND.PERMISSION_INACCESSIBLE;
}
