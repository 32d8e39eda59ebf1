/*
 * Reports internal and external storage sizes in bytes from StatFs, each size being a block count
 * times the block size. The external path is worked out on the first call and cached, including a
 * null result, so later calls return that first answer whatever context is passed.
 */
using Android.Content;
using Android.OS;

using Java.IO;

namespace SystemInformation.Utilities
{
	public class Storage
	{
		private static bool UseCachedExternalStoragePath { get; set; } = false;
		private static string CachedExternalStoragePath { get; set; } = null;

		private static string ExternalStoragePath( Context context )
		{
			if( UseCachedExternalStoragePath )
			{
				return CachedExternalStoragePath;
			}

			var primaryExternalStorage = ( string ) null;
			var defaultPath = "";

			try
			{
				defaultPath = Android.OS.Environment.ExternalStorageDirectory.Path;
			}
			catch( System.Exception exc )
			{
			}

			// A mounted, non-emulated primary volume is used as is; otherwise the app-specific
			// external directories are searched for a volume other than the primary one.
			if( !Android.OS.Environment.IsExternalStorageEmulated && Android.OS.Environment.ExternalStorageState == Android.OS.Environment.MediaMounted )
			{
				primaryExternalStorage = defaultPath;
			}
			else
			{
				try
				{
					File[] extDirs = context.GetExternalFilesDirs( null );

					if( extDirs.Length >= 1 )
					{
						// The swap makes the loop check the second volume first, and any entry
						// whose path contains the default path is skipped. With an emulated
						// primary and one removable card, the card's directory is picked; with the
						// primary alone nothing is picked and the result stays null.
						if( extDirs.Length >= 2 )
						{
							File firstElement = extDirs[0];
							extDirs[0] = extDirs[1];
							extDirs[1] = firstElement;
						}

						foreach( var dir in extDirs )
						{
							// An unmounted volume gives a null entry.
							if( dir == null )
							{
								continue;
							}
							if( !string.IsNullOrEmpty( defaultPath ) )
							{
								if( dir.AbsolutePath.IndexOf( defaultPath, System.StringComparison.InvariantCultureIgnoreCase ) >= 0 )
								{
									continue;
								}
								else
								{
									primaryExternalStorage = dir.AbsolutePath;
									break;
								}
							}
							else
							{
								// With no default path known, the first non-null entry after the
								// swap is taken.
								primaryExternalStorage = dir.AbsolutePath;
								break;
							}
						}
					}
				}
				catch( System.Exception exc )
				{
				}
			}

			UseCachedExternalStoragePath = true;
			CachedExternalStoragePath = primaryExternalStorage;

			return primaryExternalStorage;
		}

		public static bool IsExternalStorageAvailable( Context context )
		{
			return !string.IsNullOrEmpty( ExternalStoragePath( context ) );
		}

		public static long GetInternalStorageSizeTotal()
		{
			// Note: DataDirectory = phone internal storage 0
			var stat = new StatFs( Environment.DataDirectory.Path );

			return stat.BlockCountLong * stat.BlockSizeLong;
		}

		public static long GetInternalStorageSizeFree()
		{
			// Note: DataDirectory = phone internal storage 0
			var stat = new StatFs( Environment.DataDirectory.Path );

			return stat.AvailableBlocksLong * stat.BlockSizeLong;
		}

		/// <summary>
		/// Returns -1 when no external path was found; the Free variant multiplies the available
		/// block count instead of the total.
		/// </summary>
		public static long GetExternalStorageSizeTotal( Context context )
		{
			if( IsExternalStorageAvailable( context ) )
			{
				var stat = new StatFs( ExternalStoragePath( context ) );

				return stat.BlockCountLong * stat.BlockSizeLong;
			}

			return -1;
		}

		public static long GetExternalStorageSizeFree( Context context )
		{
			if( IsExternalStorageAvailable( context ) )
			{
				var stat = new StatFs( ExternalStoragePath( context ) );

				return stat.AvailableBlocksLong * stat.BlockSizeLong;
			}

			return -1;
		}
	}
}
