using System.Collections.Generic;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class ItemData_StageMap : MonoBehaviour
{
	public Transform transResourceStageMap;	// 스테이지 맵.
	[SerializeField]
	public List< StructResource.stResData_StageTable > listData = 
		new List< StructResource.stResData_StageTable >();

	public Dictionary< int/*nKey*/, StructResource.stResData_StageTable > DicResource = 
		new Dictionary< int, StructResource.stResData_StageTable >();

	[SerializeField]
	public List< StructResource.stResData_StageGimmick > listGimmick = 
		new List< StructResource.stResData_StageGimmick >();	// 기믹.

	[SerializeField]
	public List< StructResource.stResData_StageMonster > listMonster =
		new List< StructResource.stResData_StageMonster >();	// 몬스터.

	// Singleton.
	private static ItemData_StageMap instance = null;
	public static ItemData_StageMap Instance
	{
		get
		{
			if( instance == null )
			{
				Transform[] transforms = Resources.FindObjectsOfTypeAll( typeof( Transform ) ) as Transform[];
				foreach( Transform tr in transforms )
				{
					instance = tr.GetComponent< ItemData_StageMap >();
					if( null != instance )
						return instance;
				}

				if( !instance )
					Debug.LogError( "There needs to be one active ItemData_StageMap script on a GameObject in your scene." );
			}

			return instance;
		}
	}

	public void OnApplicationQuit()
	{
		instance = null;
	}




	void Awake()
	{
		instance = this;
		Init_Dictionary();
	}

	// 딕셔너리 초기화.
	public void Init_Dictionary()
	{
		DicResource.Clear();
		for( int i = 0; i < listData.Count; ++i )
		{
			if( DicResource.ContainsKey( listData[i].StageID ) )
			{
				Debug.LogWarning( "*** Error " + this.GetType().ToString() + 
				                 " duplicate [" + i + "] IndexKey=" + listData[i].StageID );
			}
			else
			{
				DicResource.Add( listData[i].StageID, listData[i] );
			}
		}
	}
}
