/*
 * Converts between JSON text and plain .NET objects. ToObject runs a single-use Parser that peeks
 * characters from a StringReader, classifies the next token and recursively builds null, Boolean,
 * Int64 or Double, String, List<Object> and Dictionary<String,Object>. ToString runs a Serializer
 * that walks such values, plus any IList, IDictionary or numeric type, into one StringBuilder. The
 * escape tables are built once in the static constructor, and the unescape table is derived from
 * the escape table, so writing and reading use the same pairs. Any failure other than a
 * JSONException is wrapped in one.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace ST
{

	public static class JSON
	{
		private static readonly Dictionary<Char,String> ESCAPE_CHARACTERS;
		/// <summary>
		/// Built from the escape table by taking the second character of each escape, e.g. "\\n"
		/// gives 'n' mapped to '\n'; this relies on every escape being a backslash plus exactly one
		/// character.
		/// </summary>
		private static readonly Dictionary<Char,Char> UNESCAPE_CHARACTERS;
		
		static JSON()
		{
			ESCAPE_CHARACTERS = new Dictionary<Char,String>();
			ESCAPE_CHARACTERS.Add( '"', "\\\"" );
			ESCAPE_CHARACTERS.Add( '\\', "\\\\" );
			ESCAPE_CHARACTERS.Add( '/', "\\/" );
			ESCAPE_CHARACTERS.Add( '\b', "\\b" );
			ESCAPE_CHARACTERS.Add( '\f', "\\f" );
			ESCAPE_CHARACTERS.Add( '\n', "\\n" );
			ESCAPE_CHARACTERS.Add( '\r', "\\r" );
			ESCAPE_CHARACTERS.Add( '\t', "\\t" );
			
			UNESCAPE_CHARACTERS = new Dictionary<Char,Char>();
			foreach( var pair in ESCAPE_CHARACTERS )
				UNESCAPE_CHARACTERS.Add( pair.Value[1], pair.Key );
		}
		
		public static Object ToObject( String iString )
		{
			if( iString == null )
				throw new JSONException( "Input string is null." );
			
			try
			{
				// Parse reads only the first complete value; any text after it is not examined.
				using( var parser = new Parser( iString ) )
					return parser.Parse();
			}
			catch( JSONException jex )
			{
				throw jex;
			}
			catch( Exception ex )
			{
				throw new JSONException( ex );
			}
		}
		
		public static String ToString( Object iObject )
		{
			if( iObject == null )
				throw new JSONException( "Input object is null." );
			
			try
			{
				using( var serializer = new Serializer() )
					return serializer.Serialize( iObject, iIsClearBuilder: true );
			}
			catch( JSONException jex )
			{
				throw jex;
			}
			catch( Exception ex )
			{
				throw new JSONException( ex );
			}
		}
		
		
		/// <summary>
		/// Classifies tokens by peeking, so a token's first character stays unread until the
		/// matching Parse method consumes it; only bare words such as true are consumed during
		/// classification.
		/// </summary>
		private sealed class Parser : IDisposable
		{
			private enum Token
			{
				NONE           = 0,
				NULL           = 1,
				TRUE           = 2,
				FALSE          = 3,
				DIGIT          = 4,
				STRING         = 5,
				COMMA          = 6,
				COLON          = 7,
				ANGLED_OPEN    = 8,
				ANGLED_CLOSE   = 9,
				CURLY_OPEN     = 10,
				CURLY_CLOSE    = 11,
			};
			
			
			/// <summary>
			/// Characters that end a bare word. They are stored as Int32 so the result of Peek can
			/// be tested directly.
			/// </summary>
			private static readonly HashSet<Int32> BREAK_POINTS;
			
			
			private StringReader   mReader;
			private StringBuilder  mBuilder;
			private Char[]         mHexCode;
			
			
			public Parser( String iString )
			{
				mReader   = new StringReader( iString );
				mBuilder  = new StringBuilder();
				mHexCode  = new Char[ 4 ];
			}
			
			static Parser()
			{
				BREAK_POINTS = new HashSet<Int32>();
				BREAK_POINTS.Add( '"' );
				BREAK_POINTS.Add( ',' );
				BREAK_POINTS.Add( ':' );
				BREAK_POINTS.Add( '[' );
				BREAK_POINTS.Add( ']' );
				BREAK_POINTS.Add( '{' );
				BREAK_POINTS.Add( '}' );
			}
			
			void IDisposable.Dispose()
			{
				mReader.Dispose();   mReader   = null;
				mBuilder           = null;
				mHexCode           = null;
			}
			
			
			public Object Parse()
			{
				return ParseFromToken( GetToken() );
			}
			
			private Object ParseFromToken( Token iToken )
			{
				switch( iToken )
				{
					case Token.NULL:         return null;
					case Token.TRUE:         return true;
					case Token.FALSE:        return false;
					case Token.DIGIT:        return ParseNumber();
					case Token.STRING:       return ParseString();
					case Token.ANGLED_OPEN:  return ParseArray();
					case Token.CURLY_OPEN:   return ParseObject();
					// NONE lands here, and GetToken has already consumed an unrecognised word, so
					// unknown words become null rather than an error.
					default:                 return null;
				}
			}
			
			private Object ParseNumber()
			{
				Assertion.Is( GetToken() == Token.DIGIT );
				
				var word = ReadWord();
				// The kind is chosen by the presence of a dot: "42" becomes Int64 42 and "-1.5"
				// becomes Double -1.5. A form such as "1e5" goes to Int64.Parse, whose
				// FormatException ToObject wraps as a JSONException.
				if( word.IndexOf( '.' ) == -1 )
					return Int64.Parse( word );
				else
					return Double.Parse( word, CultureInfo.InvariantCulture );
			}
			
			private String ParseString()
			{
				Assertion.Is( GetToken() == Token.STRING );
				
				mBuilder.Length = 0;
				// Consumes the opening quote that GetToken only peeked.
				mReader.Read();
				
				while( true )
				{
					var result = mReader.Peek();
					if( result == -1 ) throw new JSONException( "End of string." );
					
					var character = ( Char )result;
					switch( character )
					{
						// The closing quote is consumed before returning so the next GetToken sees
						// what follows the string.
						case '"' : mReader.Read();  return mBuilder.ToString();
						case '\\':  mBuilder.Append( ParseEscapeCharacter() );  break;
						default :  mBuilder.Append( character );  mReader.Read();  break;
					}
				}
			}
			
			private Char ParseEscapeCharacter()
			{
				var result = mReader.Peek();
				Assertion.Is( result != -1 );
				Assertion.Is( ( Char )result == '\\' );
				
				mReader.Read();
				result = mReader.Read();
				if( result == -1 ) throw new JSONException( "End of string." );
				
				var character = ( Char )result;
				var unescape  = character;
				
				// An escape that is neither in the table nor 'u' yields the character itself, e.g.
				// "\x" gives 'x'.
				if( UNESCAPE_CHARACTERS.TryGetValue( character, out unescape ) )
					return unescape;
				
				if( character == 'u' )
				{
					for( var i = 0;  i < 4;  i++ )
					{
						result = mReader.Read();
						if( result == -1 ) throw new JSONException( "End of string." );
						mHexCode[ i ] = ( Char )result;
					}
					
					return ( Char )Convert.ToInt32( new String( mHexCode ), 16 );
				}
				
				return character;
			}
			
			private List<Object> ParseArray()
			{
				Assertion.Is( GetToken() == Token.ANGLED_OPEN );
				
				mReader.Read();
				
				var result    = new List<Object>();
				var token     = GetToken();
				// Dividing is true only right after a value, so a leading or doubled comma such as
				// "[1,,2]" throws.
				var dividing  = false;
				
				while( true )
				{
					switch( token )
					{
						case Token.NONE:
							// Input ended inside the array, so null is returned instead of the
							// partial list.
							return null;
						
						case Token.COMMA:
							if( !dividing ) throw new JSONException( "Invalid comma position." );
							dividing = false;
							mReader.Read();
							break;
						
						case Token.ANGLED_CLOSE:
							mReader.Read();
							return result;
						
						default:
							// The token was only peeked, so the nested parse reads the value
							// itself; nested arrays and objects recurse here.
							result.Add( ParseFromToken( token ) );
							dividing = true;
							break;
					}
					token = GetToken();
				}
			}
			
			private Dictionary<String,Object> ParseObject()
			{
				Assertion.Is( GetToken() == Token.CURLY_OPEN );
				
				mReader.Read();
				
				var result    = new Dictionary<String,Object>();
				var token     = GetToken();
				var dividing  = false;
				
				while( true )
				{
					switch( token )
					{
						case Token.NONE:
							return null;
						
						case Token.COMMA:
							if( !dividing ) throw new JSONException( "Invalid comma position." );
							dividing = false;
							mReader.Read();
							break;
						
						case Token.CURLY_CLOSE:
							mReader.Read();
							return result;
						
						default:
							var key = ParseString();
							if( key == null ) throw new JSONException( "Can't read key string." );
							var keyToken = GetToken();
							if( keyToken != Token.COLON ) throw new JSONException( "colon is not found." );
							mReader.Read();
							// Parse fetches the value's own token. Dictionary.Add throws on a
							// duplicate key, which ToObject reports as a JSONException.
							result.Add( key, Parse() );
							dividing = true;
							break;
					}
					token = GetToken();
				}
			}
			
			
			/// <summary>
			/// Used for both number text and bare words. It clears mBuilder, so it must not run
			/// while a string is being collected there.
			/// </summary>
			private String ReadWord()
			{
				mBuilder.Length = 0;
				
				while( true )
				{
					var result = mReader.Peek();
					if( result == -1 ) break;
					
					if( BREAK_POINTS.Contains(result) ) break;
					
					var character = ( Char )result;
					if( Char.IsWhiteSpace( character ) ) break;
					
					mBuilder.Append( character );
					mReader.Read();
				}
				
				return mBuilder.ToString();
			}
			
			/// <summary>
			/// Whitespace is skipped first, so every Parse method can call this to re-check its
			/// token without moving past anything but spaces.
			/// </summary>
			private Token GetToken()
			{
				SkipWhiteSpaces();
				var result = mReader.Peek();
				if( result == -1 ) return Token.NONE;
				
				var c = ( Char )result;
				switch( c )
				{
					case '{':  return Token.CURLY_OPEN;
					case '}':  return Token.CURLY_CLOSE;
					case '[':  return Token.ANGLED_OPEN;
					case ']':  return Token.ANGLED_CLOSE;
					
					case ',':  return Token.COMMA;
					case ':':  return Token.COLON;
					
					case '"':  return Token.STRING;
					
					// A minus sign starts a number just like a digit, so "-3" is read whole by
					// ReadWord.
					case '-':  return Token.DIGIT;
				}
				if( Char.IsDigit(c) )
					return Token.DIGIT;
				
				var word = ReadWord();
				if( word == "null"  )  return Token.NULL;
				if( word == "true"  )  return Token.TRUE;
				if( word == "false" )  return Token.FALSE;
				
				return Token.NONE;
			}
			
			private void SkipWhiteSpaces()
			{
				while( true )
				{
					var result = mReader.Peek();
					if( result == -1 ) break;
					if( !Char.IsWhiteSpace( (Char)result ) ) break;
					mReader.Read();
				}
			}
		}
		
		/// <summary>
		/// A single StringBuilder is shared across the recursive Serialize calls, so nested values
		/// append in place.
		/// </summary>
		private sealed class Serializer : IDisposable
		{
			private StringBuilder  mBuilder;
			
			
			public Serializer()
			{
				mBuilder = new StringBuilder();
			}
			
			void IDisposable.Dispose()
			{
				mBuilder = null;
			}
			
			
			public String Serialize( Object iObject, Boolean iIsClearBuilder = false )
			{
				// Nested calls leave the flag false so they append; each call returns the
				// builder's whole text, and only the outermost result is used.
				if( iIsClearBuilder ) mBuilder.Length = 0;
				
				if( iObject == null )
					mBuilder.Append( "null" );
				else
				if( iObject is Boolean )
					mBuilder.Append( ( Boolean )iObject ? "true" : "false" );
				else
				if( iObject is String )
					SerializeString( iObject as String );
				else
				if( iObject is Char )
					SerializeString( iObject.ToString() );
				else
				if( iObject is IList )
					SerializeArray( iObject as IList );
				else
				if( iObject is IDictionary )
					SerializeObject( iObject as IDictionary );
				else
					SerializeValue( iObject );
				
				return mBuilder.ToString();
			}
			
			private void SerializeString( String iString )
			{
				mBuilder.Append( '\"' );
				
				foreach( var character in iString.ToCharArray() )
				{
					var value = "";
					if( ESCAPE_CHARACTERS.TryGetValue( character, out value ) )
						mBuilder.Append( value );
					else
					{
						var code = ( Int32 )character;
						if( code<=0x7F && !Char.IsControl( character ) )
							mBuilder.Append( character );
						else
							mBuilder.Append( "\\u" ).Append( code.ToString("x4") );
					}
				}
				
				mBuilder.Append( '\"' );
			}
			
			private void SerializeArray( IList iArray )
			{
				mBuilder.Append( '[' );
				
				var dividing = false;
				foreach( var value in iArray )
				{
					if( dividing ) mBuilder.Append( ',' );
					Serialize( value );
					dividing = true;
				}
				
				mBuilder.Append( ']' );
			}
			
			private void SerializeObject( IDictionary iObject )
			{
				mBuilder.Append( '{' );
				
				var dividing = false;
				foreach( var key in iObject.Keys )
				{
					if( dividing ) mBuilder.Append( ',' );
					// Keys are written through ToString, so non-string keys become JSON strings.
					SerializeString( key.ToString() );
					mBuilder.Append( ':' );
					Serialize( iObject[key] );
					dividing = true;
				}
				
				mBuilder.Append( '}' );
			}
			
			private void SerializeValue( Object iValue )
			{
				if( iValue is Int32 )
					mBuilder.Append( iValue );
				else
				if( iValue is Single )
					mBuilder.Append( ((Single)iValue).ToString( "R", CultureInfo.InvariantCulture ) );
				else
				if( iValue is Int64 )
					mBuilder.Append( iValue );
				else
				if( iValue is Double )
					mBuilder.Append( ((Double)iValue).ToString( "R", CultureInfo.InvariantCulture ) );
				else
				if( iValue is UInt32 )
					mBuilder.Append( iValue );
				else
				if( iValue is UInt64 )
					mBuilder.Append( iValue );
				else
				if( iValue is Byte )
					mBuilder.Append( iValue );
				else
				if( iValue is Int16 )
					mBuilder.Append( iValue );
				else
				if( iValue is SByte )
					mBuilder.Append( iValue );
				else
				if( iValue is UInt16 )
					mBuilder.Append( iValue );
				else
				if( iValue is Decimal )
					mBuilder.Append( ((Decimal)iValue).ToString( CultureInfo.InvariantCulture ) );
				else
					SerializeString( iValue.ToString() );
			}
		}
	}
}
