/*
 * Wraps the List<Object> and Dictionary<String,Object> trees produced by JSON.ToObject with typed
 * getters and setters. A wrapper holds the collection itself, not a copy, so edits made through it
 * or through nested wrappers from GetList and GetMap change the shared tree. Integers are stored
 * as Int64 to match what the parser produces, enums are stored as their name strings through
 * EnumConvert, and nested wrappers are stored as their raw collections. JSONParameters links a map
 * to JSON text in both directions.
 */
using System;
using System.Collections.Generic;



namespace ST
{
	/// <summary>
	/// Keeps an enum value and its name in step; a name that fails to parse falls back to the zero
	/// value of the enum.
	/// </summary>
	public class EnumConvert<T_ENUM> where T_ENUM : struct, IComparable, IFormattable, IConvertible
	{
		private T_ENUM   mEnum;
		private String   mString;
		
		
		public EnumConvert() : this( new T_ENUM() )
		{
		}
		
		public EnumConvert( T_ENUM iEnum )
		{
			Set( iEnum );
		}
		
		public EnumConvert( String iString )
		{
			Set( iString );
		}
		
		
		public static T_ENUM Convert( String iString )
		{
			var result = new T_ENUM();
			// Enum.Parse also accepts numeric text such as "2". A null or unknown name throws, and
			// the catch leaves the zero value.
			try { result = ( T_ENUM )Enum.Parse( typeof(T_ENUM), iString ); }
			catch {}
			return result;
		}
		
		public static String Convert( T_ENUM iEnum )
		{
			return iEnum.ToString();
		}
		
		
		public T_ENUM GetEnum()
		{
			return mEnum;
		}
		
		public String GetString()
		{
			return mString;
		}
		
		public void Set( T_ENUM iEnum )
		{
			mEnum    = iEnum;
			// The name is cached when the value is set, so GetString returns it without
			// formatting.
			mString  = mEnum.ToString();
		}
		
		public void Set( String iString )
		{
			try
			{
				Set( ( T_ENUM )Enum.Parse( typeof(T_ENUM), iString ) );
			}
			catch
			{
				// An unknown name resets to the zero value, and the cached string becomes that
				// value's name, or "0" if no member is zero.
				Set( new T_ENUM() );
			}
		}
	}
	
	
	public class JSONList
	{
		private List<Object>  mList;
		
		
		public JSONList( Object iList )
		{
			// The as cast leaves the wrapped list null when the value is not a List<Object>, and
			// any later access then throws.
			SetList( iList );
		}
		
		
		public List<Object> GetDirect()
		{
			return mList;
		}
		
		
		public Int32 GetCount()
		{
			return mList.Count;
		}
		
		public Object Get( Int32 iIndex )
		{
			return mList[ iIndex ];
		}
		
		public Int32 GetInt( Int32 iIndex )
		{
			// Unboxing needs the exact stored type, so the value is unboxed as Int64 before
			// narrowing; a Double such as 1.5 throws InvalidCastException.
			return ( Int32 )( Int64 )Get( iIndex );
		}
		
		public Int64 GetLong( Int32 iIndex )
		{
			return ( Int64 )Get( iIndex );
		}
		
		public Boolean GetBool( Int32 iIndex )
		{
			return ( Boolean )Get( iIndex );
		}
		
		public String GetString( Int32 iIndex )
		{
			return ( String )Get( iIndex );
		}
		
		public JSONList GetList( Int32 iIndex )
		{
			// The new wrapper shares the same list object, so changes through it show in this
			// list.
			return new JSONList( Get( iIndex ) );
		}
		
		public JSONMap GetMap( Int32 iIndex )
		{
			return new JSONMap( Get( iIndex ) );
		}
		
		public T_ENUM GetEnum<T_ENUM>( Int32 iIndex ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			return EnumConvert<T_ENUM>.Convert( GetString( iIndex ) );
		}
		
		
		public void SetDirect( List<Object> iValue )
		{
			mList = iValue;
		}
		
		public void Set( Int32 iIndex, Object iValue )
		{
			mList[ iIndex ] = iValue;
		}
		
		public void SetInt( Int32 iIndex, Int32 iValue )
		{
			// Stored as Int64 so that GetInt's unboxing works and the data matches parsed input.
			Set( iIndex, ( Int64 )iValue );
		}
		
		public void SetLong( Int32 iIndex, Int64 iValue )
		{
			Set( iIndex, iValue );
		}
		
		public void SetBool( Int32 iIndex, Boolean iValue )
		{
			Set( iIndex, iValue );
		}
		
		public void SetString( Int32 iIndex, String iValue )
		{
			Set( iIndex, iValue );
		}
		
		public void SetList( Int32 iIndex, JSONList iValue )
		{
			// Stores the wrapped collection itself, so later changes made through iValue also
			// appear here.
			Set( iIndex, iValue.GetDirect() );
		}
		
		public void SetMap( Int32 iIndex, JSONMap iValue )
		{
			Set( iIndex, iValue.GetDirect() );
		}
		
		public void SetEnum<T_ENUM>( Int32 iIndex, T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			SetString( iIndex, EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		public void Insert( Int32 iIndex, Object iValue )
		{
			mList.Insert( iIndex, iValue );
		}
		
		public void InsertInt( Int32 iIndex, Int32 iValue )
		{
			Insert( iIndex, ( Int64 )iValue );
		}
		
		public void InsertLong( Int32 iIndex, Int64 iValue )
		{
			Insert( iIndex, iValue );
		}
		
		public void InsertBool( Int32 iIndex, Boolean iValue )
		{
			Insert( iIndex, iValue );
		}
		
		public void InsertString( Int32 iIndex, String iValue )
		{
			Insert( iIndex, iValue );
		}
		
		public void InsertList( Int32 iIndex, JSONList iValue )
		{
			Insert( iIndex, iValue.GetDirect() );
		}
		
		public void InsertMap( Int32 iIndex, JSONMap iValue )
		{
			Insert( iIndex, iValue.GetDirect() );
		}
		
		public void InsertEnum<T_ENUM>( Int32 iIndex, T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			InsertString( iIndex, EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		public void Add( Object iValue )
		{
			mList.Add( iValue );
		}
		
		public void AddInt( Int32 iValue )
		{
			Add( ( Int64 )iValue );
		}
		
		public void AddLong( Int64 iValue )
		{
			Add( iValue );
		}
		
		public void AddBool( Boolean iValue )
		{
			Add( iValue );
		}
		
		public void AddString( String iValue )
		{
			Add( iValue );
		}
		
		public void AddList( JSONList iValue )
		{
			Add( iValue.GetDirect() );
		}
		
		public void AddMap( JSONMap iValue )
		{
			Add( iValue.GetDirect() );
		}
		
		public void AddEnum<T_ENUM>( T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			AddString( EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		protected void SetList( Object iList )
		{
			SetDirect( iList as List<Object> );
		}
	}
	
	public class JSONMap
	{
		private Dictionary<String,Object>  mMap;
		
		
		public JSONMap( Object iMap )
		{
			// The wrapped map becomes null when iMap is not a Dictionary<String,Object>; Is()
			// reports this.
			SetMap( iMap );
		}
		
		public Boolean Is()
		{
			return ( mMap != null );
		}
		
		
		public Dictionary<String,Object> GetDirect()
		{
			return mMap;
		}
		
		
		public Boolean Is( String iKey )
		{
			// Throws when no map is wrapped, so check Is() first for values of unknown shape.
			return mMap.ContainsKey( iKey );
		}
		
		public Object Get( String iKey )
		{
			// The indexer throws KeyNotFoundException for a missing key; the overloads that take a
			// default avoid this.
			return mMap[ iKey ];
		}
		
		public Int32 GetInt( String iKey )
		{
			return ( Int32 )( Int64 )Get( iKey );
		}
		
		public Int64 GetLong( String iKey )
		{
			return ( Int64 )Get( iKey );
		}
		
		public Boolean GetBool( String iKey )
		{
			return ( Boolean )Get( iKey );
		}
		
		public String GetString( String iKey )
		{
			return ( String )Get( iKey );
		}
		
		public JSONList GetList( String iKey )
		{
			return new JSONList( Get( iKey ) );
		}
		
		public JSONMap GetMap( String iKey )
		{
			return new JSONMap( Get( iKey ) );
		}
		
		public Object Get( String iKey, Object iDefault )
		{
			// The default is used only when the key is absent; a present key holding a value of
			// the wrong type still throws on the cast.
			return ( Is( iKey ) ) ? Get( iKey ) : iDefault;
		}
		
		public Int32 GetInt( String iKey, Int32 iDefault )
		{
			return ( Is( iKey ) ) ? GetInt( iKey ) : iDefault;
		}
		
		public Int64 GetLong( String iKey, Int64 iDefault )
		{
			return ( Is( iKey ) ) ? GetLong( iKey ) : iDefault;
		}
		
		public Boolean GetBool( String iKey, Boolean iDefault )
		{
			return ( Is( iKey ) ) ? GetBool( iKey ) : iDefault;
		}
		
		public String GetString( String iKey, String iDefault )
		{
			return ( Is( iKey ) ) ? GetString( iKey ) : iDefault;
		}
		
		public JSONList GetList( String iKey, JSONList iDefault )
		{
			return ( Is( iKey ) ) ? GetList( iKey ) : iDefault;
		}
		
		public JSONMap GetMap( String iKey, JSONMap iDefault )
		{
			return ( Is( iKey ) ) ? GetMap( iKey ) : iDefault;
		}
		
		public T_ENUM GetEnum<T_ENUM>( String iKey ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			return EnumConvert<T_ENUM>.Convert( GetString( iKey ) );
		}
		
		public T_ENUM GetEnum<T_ENUM>( String iKey, T_ENUM iDefault ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			return ( Is( iKey ) ) ? GetEnum<T_ENUM>( iKey ) : iDefault;
		}
		
		
		public void SetDirect( Dictionary<String,Object> iValue )
		{
			mMap = iValue;
		}
		
		public void Set( String iKey, Object iValue )
		{
			// The indexer replaces an existing value or adds a new key.
			mMap[ iKey ] = iValue;
		}
		
		public void SetInt( String iKey, Int32 iValue )
		{
			Set( iKey, ( Int64 )iValue );
		}
		
		public void SetLong( String iKey, Int64 iValue )
		{
			Set( iKey, iValue );
		}
		
		public void SetBool( String iKey, Boolean iValue )
		{
			Set( iKey, iValue );
		}
		
		public void SetString( String iKey, String iValue )
		{
			Set( iKey, iValue );
		}
		
		public void SetList( String iKey, JSONList iValue )
		{
			Set( iKey, iValue.GetDirect() );
		}
		
		public void SetMap( String iKey, JSONMap iValue )
		{
			Set( iKey, iValue.GetDirect() );
		}
		
		public void SetEnum<T_ENUM>( String iKey, T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			SetString( iKey, EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		public void Add( String iKey, Object iValue )
		{
			// Dictionary.Add throws ArgumentException if the key already exists.
			mMap.Add( iKey, iValue );
		}
		
		public void AddInt( String iKey, Int32 iValue )
		{
			Add( iKey, ( Int64 )iValue );
		}
		
		public void AddLong( String iKey, Int64 iValue )
		{
			Add( iKey, iValue );
		}
		
		public void AddBool( String iKey, Boolean iValue )
		{
			Add( iKey, iValue );
		}
		
		public void AddString( String iKey, String iValue )
		{
			Add( iKey, iValue );
		}
		
		public void AddList( String iKey, JSONList iValue )
		{
			Add( iKey, iValue.GetDirect() );
		}
		
		public void AddMap( String iKey, JSONMap iValue )
		{
			Add( iKey, iValue.GetDirect() );
		}
		
		public void AddEnum<T_ENUM>( String iKey, T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			AddString( iKey, EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		public void SetOrAdd( String iKey, Object iValue )
		{
			if( Is( iKey ) ) Set( iKey, iValue );
			else             Add( iKey, iValue );
		}
		
		public void SetOrAddInt( String iKey, Int32 iValue )
		{
			SetOrAdd( iKey, ( Int64 )iValue );
		}
		
		public void SetOrAddLong( String iKey, Int64 iValue )
		{
			SetOrAdd( iKey, iValue );
		}
		
		public void SetOrAddBool( String iKey, Boolean iValue )
		{
			SetOrAdd( iKey, iValue );
		}
		
		public void SetOrAddString( String iKey, String iValue )
		{
			SetOrAdd( iKey, iValue );
		}
		
		public void SetOrAddList( String iKey, JSONList iValue )
		{
			SetOrAdd( iKey, iValue.GetDirect() );
		}
		
		public void SetOrAddMap( String iKey, JSONMap iValue )
		{
			SetOrAdd( iKey, iValue.GetDirect() );
		}
		
		public void SetOrAddEnum<T_ENUM>( String iKey, T_ENUM iValue ) where T_ENUM : struct, IComparable, IFormattable, IConvertible
		{
			SetOrAddString( iKey, EnumConvert<T_ENUM>.Convert( iValue ) );
		}
		
		
		protected void SetMap( Object iMap )
		{
			SetDirect( iMap as Dictionary<String,Object> );
		}
	}
	
	public class JSONParameters : JSONMap
	{
		/// <summary>
		/// Starts with no map, so Is() is false until SetParameters or Clear runs.
		/// </summary>
		public JSONParameters() : base( null )
		{
		}
		
		public JSONParameters( String iJSON ) : this()
		{
			SetParameters( iJSON );
		}
		
		
		public void SetParameters( String iJSON )
		{
			// A top-level value that is not an object, such as an array, leaves the map null; null
			// or unparsable text throws a JSONException.
			SetMap( JSON.ToObject( iJSON ) );
		}
		
		public String GetParameters()
		{
			// With no map, JSON.ToString throws a JSONException for the null input.
			return JSON.ToString( GetDirect() );
		}
		
		public void Clear()
		{
			var map = GetDirect();
			// Creates an empty map when none exists, so afterwards Is() is true and GetParameters
			// returns "{}".
			if( map == null )  map = new Dictionary<String,Object>();
			map.Clear();
			SetDirect( map );
		}
	}
}
