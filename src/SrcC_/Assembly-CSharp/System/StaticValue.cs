/*
 * Fixed game data in two nested classes: Strings for names and identifiers, and Values for ball
 * speeds, timers, scoring factors and UI colors. The colors and the manager root name are plain
 * static fields, so they can change at run time. The other values are const and are built into the
 * code that reads them.
 */
using UnityEngine;

/// <summary>
/// 静的なゲーム内データ
/// </summary>
public class StaticValues
{
	public class Strings
	{
		public static string ROOT_OF_MANAGERS_NAME = "Managers";
		
		/// <summary>
		/// Both properties return the same literal on each read and have no backing field.
		/// </summary>
		public static string ProductNames
		{
			get
			{
				string productNames = "ジャスモン";
				return productNames;
			}
		}

		public static string BundleId
		{
			get
			{
				string bundleId = "com.lanritix.android_googleplay.jusmonvj";
				return bundleId;
			}
		}
	}

	public class Values
	{
		/// <summary>
		/// The base speed of 14.4 lies inside the 0.1 to 20 range set by the next two constants.
		/// </summary>
		public const float BallBaseSpeed = 14.4f;
		public const float BallMinSpeed = 0.1f;
		public const float BallMaxSpeed = 20.0f;

		public const float MultiBallLifeTime = 12.0f;
		public const float OverKillTime = 2.0f;
		public const float HitPauseTime = 0.1f;		// ヒット時間
		public const float ChangeBallCoolTime = 20.0f;	// リアルタイムではなくゲーム内経過時間で
		public const float CriticalBonusDamage = 1.2f;
		public const float MaxCriticalRate = 10.0f;	//クリティカル率MAX(10%)クリティカル率0.1番外にカウントされない状態

		public const float MultiBonusTime = 3.0f;	//ボーナスレートアップ状態になるまでの時間3秒
		
		public const float InfoPressTime = 0.5f;	// 押下確認時間

		public const int BaseStemina = 100;
		public const int SteminaPerSpeed = 1;		// デフォルト値＝1

		public const float ComboCoolTime = 3.0f;	//コンボのクールタイム
		
		public const uint MonsterHitBaseScore = 100;
		public const uint GimmickHitBaseScore = 100;
		public const float BlockBackButtonTime = 3.0f;	// アプリ開始後、戻るボタン無効になる時間
		public const float HeartBeatCoolTime = 20.0f;
		
		
		/// <summary>
		/// Each channel is divided by 255 because Unity's Color takes values from 0 to 1. For
		/// example, 233 / 255 gives about 0.914.
		/// </summary>
		public static Color DamageFontColor = new Color ( 255.0f / 255.0f , 255.0f / 255.0f , 255.0f / 255.0f );// ダメージフォントの色
		public static Color DamageOutlineColor = new Color ( 0.0f / 255.0f , 0.0f / 255.0f , 0.0f / 255.0f );// ダメージフォントの色
		public static Color CriticalFontColor = new Color ( 255.0f / 255.0f , 255.0f / 255.0f , 0.0f / 255.0f );//クリティカルフォントの色
		public static Color CriticalBallFontColor = new Color ( 255.0f / 255.0f , 0.0f / 255.0f, 185.0f / 255.0f );//クリティカルフォントの色
		public static Color CriticalOutlineColor = new Color ( 233.0f / 255.0f , 88.0f / 255.0f , 0.0f / 255.0f );// クリティカルチェックの色	
		public static Color HealFontColor = new Color ( 61.0f / 255.0f , 255.0f / 255.0f , 0.0f / 255.0f , 0.0f / 255.0f );// HEALフォントの色
		public static Color DisabledButtonColor = new Color( 100.0f / 255.0f , 100.0f / 255.0f , 100.0f / 255.0f , 255.0f );// ボタンを無効化したときの色
		public const float ChangeTipsCoolTime = 5.0f;	// リアルタイムではなくゲーム内経過時間でのTIPS切り替え時間
		
		// ダメージを受ける当たり判定が一定周期間無効になる設定値
		public const float DelayCoolTimeAsWeakPoint = 5.0f;	// 弱点を撃った際のクールタイム
		
		// バトル画面で1コンボあたり増える攻撃力の基本ポイント
		public const int AttackUpPerCombo = 10;
		
		public const float ChargeShotBonusDamageRate = 1.2f;
		
		public const float JamCoolTime = 1.0f;		//JAMクールタイム
		public const int JamHitCount = 20;	//ゲージが増える衝突回数　MAX100%/1.0秒
		public const int AddFieldGuagePerHit = 20;		//オブジェクトごとに上昇するゲージの量
		/// <summary>
		/// 60 * 60 * 24 works out to 86400, the seconds in 24 hours.
		/// </summary>
		public const ulong MaxCountTime = 60 * 60 * 24;		// カウント開始してから加算可能な時間は、24時間以内に限る
		
		//BallのレベルごとのBaseのBonus率(+5*level%)
		public const float BallLevelScoreBonus = 5.0f;
		
		//コンボのBonusの最大値(OVERKILL込で100%)
		public const int ComboBonusMax = 20;
		
		//コンボごとに+10%らしい(コンボ数はOVERKILL抜き)
		public const float ComboScoreBonus = 0.1f;
	}
}
