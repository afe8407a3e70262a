using System;
using System.Windows.Media.Imaging;

namespace AlbumArtOrganizer.Image
{
	public class Common
	{
		/// <summary>
		/// Builds a BitmapImage from the URI, returning null instead of throwing when
		/// initialization fails.
		/// </summary>
		public static BitmapImage GetImage(Uri uri)
		{
			try
			{
				BitmapImage result = new BitmapImage();
				// UriSource only takes effect when set between BeginInit and EndInit.
				result.BeginInit();
				result.UriSource = uri;
				result.EndInit();
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
