using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// One tab of a workbook, exported as tab-separated text to Resources/resourceName/sheetName.txt.
	/// The first line holds the column names; blank lines are left out.
	/// </summary>
	public class ExcelTextDatabase
	{
		public List<ExcelRow> Rows = new List<ExcelRow>();

		public ExcelTextDatabase( string resourceName, string sheetName )
		{
			string[] lines = Resources.Load<TextAsset>( resourceName + "/" + sheetName ).text.Split( '\n' );

			Dictionary<string, int> columns = new Dictionary<string, int>();
			string[] names = lines[ 0 ].TrimEnd( '\r' ).Split( '\t' );
			for( int i = 0; i < names.Length; ++i )
			{
				columns[ names[ i ] ] = i;
			}

			for( int i = 1; i < lines.Length; ++i )
			{
				string line = lines[ i ].TrimEnd( '\r' );
				if( line != string.Empty )
					Rows.Add( new ExcelRow( columns, line.Split( '\t' ) ) );
			}
		}
	}
}
