// REPLACEMENT of I2 Localization's ScriptLocalization, written from this project's calls: the
// terms come from the resource I2Languages.txt, one term<TAB>text line a term.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> s_terms;

		/// <summary>
		/// The term's text; string.Empty for an unknown term. The terms are read on the first call.
		/// </summary>
		public static string Get( string term )
		{
			if( s_terms == null )
			{
				s_terms = new Dictionary<string, string>();
				foreach( string line in Resources.Load<TextAsset>( "I2Languages" ).text.Split( '\n' ) )
				{
					string[] parts = line.TrimEnd( '\r' ).Split( '\t' );
					if( parts.Length > 1 )
						s_terms[ parts[ 0 ] ] = parts[ 1 ];
				}
			}

			string text;
			return s_terms.TryGetValue( term, out text ) ? text : string.Empty;
		}
	}
}
