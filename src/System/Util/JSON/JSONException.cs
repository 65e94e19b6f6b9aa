/*
 * JSON error exception; the wrapping constructor reuses the inner exception's message.
 */
using System;

namespace ST
{
	public class JSONException : Exception
	{
		public JSONException( String iMessage ) : base( iMessage )
		{
		}

		public JSONException( Exception iInner ) : base( iInner.Message, iInner )
		{
		}
	}
}
