// REPLACEMENT of the Easy Save 2 reader, written from this project's calls: a save file is
// plain text, one tag=value line a value, read with the invariant culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class ES2Reader : IDisposable
{
	Dictionary<string, string> m_values = new Dictionary<string, string>();

	public ES2Reader( string path )
	{
		foreach( string line in File.ReadAllLines( path ) )
		{
			int split = line.IndexOf( '=' );
			if( split > 0 )
				m_values[ line.Substring( 0, split ).Trim() ] = line.Substring( split + 1 ).Trim();
		}
	}

	/// <summary>
	/// Throws when the tag is missing or its value does not parse as T.
	/// </summary>
	public T Read<T>( string tag )
	{
		return (T) Convert.ChangeType( m_values[ tag ], typeof( T ), CultureInfo.InvariantCulture );
	}

	public void Dispose()
	{
	}
}
