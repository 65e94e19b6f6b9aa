using UnityEngine;

/// <summary>
/// 파티 멤버 한 칸 (프로필, 결과 화면) 의 바탕
/// </summary>
public class PartyMemberViewer : MonoBehaviour
{
}
