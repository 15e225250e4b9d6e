using System;
using System.IO;

using AlmeLin.Variants;
using AlmeLin.Variants.Objects;

namespace AlmeLin.MRU
{
	/// <summary>
	/// Implements a single MRU item
	/// </summary>
	public class MRUItem
	{
		#region Private vars

		/// <summary>
		/// File path
		/// </summary>
		private string m_filePath = string.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filePath">File path to use</param>
		public MRUItem(string filePath)
		{
			m_filePath = filePath;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns a display name for this MRUItem
		/// </summary>
		public string DisplayName
		{
			get
			{
				// The file name without its extension is the key into VariantManager.Variants. An
				// unknown key leaves the bare file name as the display name.
				string result = Path.GetFileNameWithoutExtension(m_filePath);
				if (VariantManager.Variants[result] != null)
				{
					Variant variant = VariantManager.Variants[result] as Variant;
					result = string.Empty;

					// Once a field is empty, the following fields are skipped
					bool nonEmptyFields = true;

					// Fields are chained in a fixed order, and the first empty field stops the
					// rest. For example, series "S", version "2", area "A", name "N", software
					// "1.0" and configuration "C" give "S 2 products\A\N\1.0\C".
					if (!String.IsNullOrEmpty(variant.ProductSeries))
					{
						result = variant.ProductSeries + " ";
					}
					else
					{
						nonEmptyFields = false;
					}
					if (!String.IsNullOrEmpty(variant.ProductSeriesVersion) && nonEmptyFields)
					{
						result += variant.ProductSeriesVersion + " products\\";
					}
					else
					{
						nonEmptyFields = false;
					}
					if (!String.IsNullOrEmpty(variant.MarketingArea) && nonEmptyFields)
					{
						result += variant.MarketingArea + "\\";
					}
					else
					{
						nonEmptyFields = false;
					}
					if (!String.IsNullOrEmpty(variant.ProductName) && nonEmptyFields)
					{
						result += variant.ProductName + "\\";
					}
					else
					{
						nonEmptyFields = false;
					}
					if (!String.IsNullOrEmpty(variant.SoftwareVersion) && nonEmptyFields)
					{
						result += variant.SoftwareVersion + "\\";
					}
					else
					{
						nonEmptyFields = false;
					}
					// Configuration is appended even when an earlier field was empty, so "S C" is
					// possible when the version is empty.
					if (!String.IsNullOrEmpty(variant.Configuration))
					{
						result += variant.Configuration;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// File path
		/// </summary>
		public string FilePath
		{
			get
			{
				return m_filePath;
			}
		}

		#endregion
	}
}
