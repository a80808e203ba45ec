using System;
using System.Globalization;

namespace BrataRen.MergeDragons
{
	/// <summary>
	/// One cell of an ExcelRow. An empty cell casts to string.Empty, 0, false, a null list or an
	/// empty range.
	/// </summary>
	public struct ExcelCell
	{
		string m_text;

		public ExcelCell( string text )
		{
			m_text = text.Trim();
		}

		public bool HasValue
		{
			get{ return m_text != string.Empty; }
		}

		public string String()
		{
			return m_text;
		}

		public static explicit operator string( ExcelCell cell )
		{
			return cell.m_text;
		}

		public static explicit operator int( ExcelCell cell )
		{
			return cell.HasValue ? int.Parse( cell.m_text, CultureInfo.InvariantCulture ) : 0;
		}

		public static explicit operator float( ExcelCell cell )
		{
			return cell.HasValue ? float.Parse( cell.m_text, CultureInfo.InvariantCulture ) : 0f;
		}

		/// <summary>
		/// TRUE or FALSE, as Excel writes them.
		/// </summary>
		public static explicit operator bool( ExcelCell cell )
		{
			return cell.HasValue && bool.Parse( cell.m_text );
		}

		/// <summary>
		/// A comma-separated list, e.g. "Coins_Small, Chest_Small".
		/// </summary>
		public static explicit operator string[]( ExcelCell cell )
		{
			return cell.HasValue ? Array.ConvertAll( cell.m_text.Split( ',' ), item => item.Trim() ) : null;
		}

		/// <summary>
		/// Min and max, e.g. "2-5".
		/// </summary>
		public static explicit operator RangeI( ExcelCell cell )
		{
			if( !cell.HasValue )
				return new RangeI();

			string[] bounds = cell.m_text.Split( '-' );
			return new RangeI( int.Parse( bounds[ 0 ], CultureInfo.InvariantCulture ), int.Parse( bounds[ bounds.Length - 1 ], CultureInfo.InvariantCulture ) );
		}
	}
}
